// Tests of the house's appliances, lights and clocks in the main scene (chapter 1): cooker, coffee machine, toaster,
// fireplace, lamps and switches, candles, radio, tape deck, microwave, alarm clock and wall clock.
using UnityEngine;
using Xunit;

public class HouseholdTests
{
	// the player in the hall, away from the chapter's note at the start
	// what a chapter end does: the next chapter's savegame written, the main scene loaded afresh from it
	static void SaveAndReload()
	{
		GameGlobals.chapterIndex = 1;
		Assert.Equal(0, Savegames.Save(1));
		EngineHost.LoadScene(GameGlobals.LevelMainScene);
		Assert.True(Game.WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));
	}

	static bool Active(GameObject root, string path)
	{
		return root.transform.Find(path).gameObject.activeSelf;
	}

	// what a player does to use an object of the house: walks up to it and presses Interact
	static void GoUse(string name)
	{
		Commands.Run("go " + name);
		Commands.Run("press E");
	}

	// the player before the kitchen's cooker
	static GameObject AtCooker()
	{
		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(-2f, 0f, 1.8f);
		Commands.Wait(Commands.FrameStep);
		return GameObject.Find("Herd");
	}

	// the player in the hall before the fireplace
	static ObjectKamin AtFireplace()
	{
		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(3f, 0f, -2.7f);
		return GameObject.Find("Kamin").GetComponent<ObjectKamin>();
	}

	[Fact]
	public void CookerSwitchesTheOvenOnAndBakesThePizzaFromTheFridgeOnTheTray()
	{
		Game.Play(0);
		GoUse("Pizza");
		Assert.True(Game.Printed("[sound] takeObject"));
		GameObject herd = AtCooker();

		Game.Use("Herd/schalter_backofen");
		Assert.True(GameGlobals.statusBackofen);
		Assert.True(Active(herd, "backofen_lampe_an") && Active(herd, "backofenLicht"));
		Assert.False(Active(herd, "backofen_lampe_aus"));
		Assert.True(Game.Printed("[sound] herdSchalter"));

		Game.Use("Herd/backofen_tuere/griff_backofen");
		Assert.True(Game.WaitFor(() => herd.GetComponent<ObjectHerd>().mode == 2, 1f));
		Game.Use("Herd/backblech");
		Assert.True(Active(herd, "pizza_unfertig"));
		Assert.Equal(1, GameGlobals.pizzaBackofenStatus);
		Assert.False(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Pizza]);

		// done after 600 s in the oven, when the player is out of the kitchen
		herd.GetComponent<ObjectHerd>().pizzaBakingTime = 599.9f;
		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(2f, 0f, 0f);
		Assert.True(Game.WaitFor(() => GameGlobals.pizzaBackofenStatus == 2, 1f));
		Assert.True(Active(herd, "pizza_fertig"));
		Assert.False(Active(herd, "pizza_unfertig"));

		// burnt after 900 s
		herd.GetComponent<ObjectHerd>().pizzaBakingTime = 899.9f;
		Assert.True(Game.WaitFor(() => GameGlobals.pizzaBackofenStatus == 3, 1f));
		Assert.True(Active(herd, "pizza_verbrannt"));
		Assert.False(Active(herd, "pizza_fertig"));
	}

	[Fact]
	public void CookerLoadedWithAnUnbakedPizzaTakesNoSecondOne()
	{
		Game.Play(0);
		GameGlobals.pizzaBackofenStatus = 1;
		SaveAndReload();
		GoUse("Pizza");
		GameObject herd = AtCooker();
		Assert.True(Active(herd, "pizza_unfertig"));

		Game.Use("Herd/backofen_tuere/griff_backofen");
		Assert.True(Game.WaitFor(() => herd.GetComponent<ObjectHerd>().mode == 2, 1f));
		Game.Use("Herd/backblech");
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Pizza]);
	}

	[Fact]
	public void TenthCoffeeGivesTheAchievement()
	{
		Game.Play(0);
		BoxCollider machine = GameObject.Find("Kaffeemaschine").GetComponent<BoxCollider>();
		GameGlobals.numCoffeemachineUsage = 8;

		GoUse("Kaffeemaschine");
		Assert.True(Game.Printed("[sound] kaffeemaschine"));
		Assert.False(Game.Printed("[achievement]"));
		Assert.True(Game.WaitFor(() => machine.enabled, 20f));
		Commands.Run("press E");
		Assert.Equal(10, GameGlobals.numCoffeemachineUsage);
		Assert.True(Game.Printed("[achievement] ACH_0015_COFFEEJUNKIE"));
	}

	[Fact]
	public void ToasterToastsAndIsReadyAgainAfterASecond()
	{
		Game.Play(0);
		BoxCollider toaster = GameObject.Find("Toaster").GetComponent<BoxCollider>();

		GoUse("Toaster");
		Assert.True(Game.Printed("[sound] toaster"));
		Assert.False(toaster.enabled);
		Commands.Wait(1.3f);
		Assert.True(toaster.enabled);
	}

	[Fact]
	public void WithoutPowerTheKitchenAppliancesStayDead()
	{
		Game.Play(0);
		GameGlobals.statusBackofen = true;
		GameGlobals.statusMikrowelle = 1;
		SaveAndReload();
		GoUse("EggBrown02");
		GameObject herd = AtCooker();
		Assert.True(Active(herd, "backofen_lampe_an"));

		GameGlobals.electricalLightEnabled = false;
		GoUse("Kaffeemaschine");
		GoUse("Toaster");
		Assert.False(Game.Printed("[sound] kaffeemaschine") || Game.Printed("[sound] toaster"));
		Assert.Equal(0, GameGlobals.numCoffeemachineUsage);
		// the cooker's lamps go out, its switch stays on
		Assert.False(Active(herd, "backofen_lampe_an") || Active(herd, "backofenLicht"));
		Assert.True(GameGlobals.statusBackofen);
		// the microwave's door shuts on the egg, but it does not run
		ObjectMikrowelle microwave = GameGlobals.microwave.GetComponent<ObjectMikrowelle>();
		GoUse("Mikrowelle/tuere");
		Commands.Run("press E");
		Assert.True(Game.WaitFor(() => microwave.mode == 0, 1f));
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(0, microwave.mode);
		Assert.Equal(2, GameGlobals.eggInMicrowave);

		// the power back, the coffee machine and the toaster work again
		GameGlobals.electricalLightEnabled = true;
		GoUse("Kaffeemaschine");
		GoUse("Toaster");
		Assert.True(Game.Printed("[sound] kaffeemaschine") && Game.Printed("[sound] toaster"));
	}

	[Fact]
	public void FireplaceIsLitWithAMatchAndPutOutByHandOrByTheWind()
	{
		Game.Play(0);
		ObjectKamin kamin = AtFireplace();
		GameGlobals.matches = 2;

		Game.Use("Kamin/feuerholz");
		Assert.True(kamin.fireIsOn && GameGlobals.kaminfeuerActive);
		Assert.True(Active(kamin.gameObject, "light") && Active(kamin.gameObject, "fireParticles"));
		Assert.Equal(1, GameGlobals.matches);
		Assert.True(Game.Printed("[sound] matchIgnite"));

		// the spinning top goes into the burning fire (chapter 19)
		GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Kreisel);
		Game.Use("Kamin/feuerholz");
		Assert.True(kamin.kreiselImKamin && kamin.fireIsOn && Active(kamin.gameObject, "kreisel"));

		Game.Use("Kamin/feuerholz");
		Assert.False(kamin.fireIsOn || GameGlobals.kaminfeuerActive || Active(kamin.gameObject, "light"));
		Assert.True(Game.Printed("[sound] candleBlowout"));

		// lit again, then a strong wind through the hall's windows flung open
		Game.Use("Kamin/feuerholz");
		foreach (ObjectWindow window in kamin.windows)
			window.windowSlamOpen = true;
		Commands.Wait(1f);
		GameGlobals.weatherController.globalWindIntensity = 1f;
		kamin.fireOutDelay = 0f;
		Commands.Wait(Commands.FrameStep);
		Assert.False(kamin.fireIsOn || Active(kamin.gameObject, "light"));
		Assert.True(Game.Printed("[sound] windGust"));
	}

	[Fact]
	public void FireplaceWithoutMatchesStaysOut()
	{
		Game.Play(0);
		ObjectKamin kamin = AtFireplace();
		GameGlobals.matches = 0;

		Game.Use("Kamin/feuerholz");
		Assert.Equal("ID_WIFE_05", GameGlobals.hudDisplay.questText);
		Assert.False(kamin.fireIsOn || GameGlobals.kaminfeuerActive);
	}

	[Fact]
	public void LightswitchTurnsItsLampOnAndOff()
	{
		Game.Play(0);
		ObjectElectricalLight lamp = GameObject.Find("Deckenlampe").GetComponent<ObjectElectricalLight>();
		Light light = lamp.transform.Find("lightsource").GetComponent<Light>();
		Assert.False(light.enabled);

		GoUse("Lichtschalter");
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(ObjectElectricalLight.LightStatus.ON, lamp.lightStatus);
		Assert.True(light.enabled);
		Assert.Equal(0.6f, light.intensity, 3);
		Assert.NotNull(lamp.transform.Find("lamp_on(Clone)"));
		Assert.Equal(1, GameGlobals.electricLightStatus[0]);
		Assert.True(Game.Printed("[sound] lightswitchOn"));

		Commands.Run("press E");
		Commands.Wait(Commands.FrameStep);
		Assert.False(light.enabled);
		Assert.Equal(0, GameGlobals.electricLightStatus[0]);
		Assert.True(Game.Printed("[sound] lightswitchOff"));
	}

	[Fact]
	public void WithoutPowerLampsAreDeadAndTheSwitchClicksDead()
	{
		Game.Play(0, "chapter_01.electricityEnabled=false");
		Assert.Equal(2, GameGlobals.electricLightStatus[0]);
		Assert.NotNull(GameObject.Find("Deckenlampe/lamp_destroyed(Clone)"));

		GoUse("Lichtschalter");
		Assert.True(Game.Printed("[sound] lightswitchDeadOn"));
		Assert.Equal(2, GameGlobals.electricLightStatus[0]);
	}

	[Fact]
	public void CandleIsLitWithAMatchAndBlownOut()
	{
		Game.Play(0);
		ObjectCandleHolder candle = GameObject.Find("Kerzenhalter").GetComponent<ObjectCandleHolder>();
		GameGlobals.matches = 1;
		candle.kerzenBrenndauer = 0.6f;

		GoUse("Kerzenhalter");
		Assert.Equal(ObjectCandleHolder.LightStatus.ON, candle.lightStatus);
		Assert.True(GameGlobals.candleStatus[0] && Active(candle.gameObject, "light"));
		Assert.NotNull(candle.transform.Find("kerzenPos/kerzeAnStufe2(Clone)"));
		Assert.Equal(0, GameGlobals.matches);

		// the unlit candle as far burnt down as the lit one was
		Commands.Run("press E");
		Assert.False(GameGlobals.candleStatus[0] || Active(candle.gameObject, "light"));
		Assert.True(Game.Printed("[sound] candleBlowout"));
		Assert.Equal(0.85f, candle.transform.Find("kerzenPos/kerzeAusStufe2(Clone)").localScale.y, 2);
	}

	[Fact]
	public void CandleNeedsAMatchAndABurntOutOneIsReplaced()
	{
		Game.Play(0);
		ObjectCandleHolder candle = GameObject.Find("Kerzenhalter").GetComponent<ObjectCandleHolder>();
		GameGlobals.matches = 0;
		GoUse("Kerzenhalter");
		Assert.Equal("ID_WIFE_05", GameGlobals.hudDisplay.questText);
		Assert.False(GameGlobals.candleStatus[0]);

		candle.kerzenBrenndauer = 0f;
		GameGlobals.candles = 1;
		Commands.Run("press E");
		Assert.Equal(1f, candle.kerzenBrenndauer);
		Assert.Equal(0, GameGlobals.candles);
		Assert.True(Game.Printed("[sound] placeCandle"));
	}

	[Fact]
	public void RadioPlaysWhileOn()
	{
		Game.Play(0);
		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(-4f, 0f, 6.8f);
		ObjectRadio radio = GameObject.Find("Radio").GetComponent<ObjectRadio>();

		Game.Use("Radio");
		Assert.True(GameGlobals.radioActive && radio.mode == 1 && Active(radio.gameObject, "light"));
		Commands.Wait(Commands.FrameStep);
		Assert.True(Game.Printed("[sound] atariOn") && Game.Printed("[sound] radio"));

		Game.Use("Radio");
		Assert.False(GameGlobals.radioActive || Active(radio.gameObject, "light"));
		Assert.Equal(0, radio.mode);
	}

	[Fact]
	public void TapedeckPlaysTheTapeTakenBesideItAndWithRadioAtariAndC64EarnsTheLoudnessAchievement()
	{
		Game.Play(0);
		Tapedeck deck = GameGlobals.mainGame.objectTapedeck;
		GoUse("item_Tape03Rock");
		Assert.True(Game.Printed("[sound] takeObject"));

		GoUse("Tapedeck");
		Assert.Equal(3, GameGlobals.tape);
		Assert.False(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Tape03Rock]);
		Commands.Run("press E");
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(2, deck.mode);
		Assert.True(GameGlobals.tapedeckActive && Game.Printed("[sound] tape03Rock"));

		// the radio on, the Atari's game and the C64's demo running: all four play
		GoUse("Radio");
		foreach (string name in new[] { "item_00_atari_cardridge_02_fragman", "Atari2600", "Atari2600", "item_C64Disk01SecondReal", "C64/floppyDrive" })
			MinigameTests.Use(name);
		Assert.False(Game.Printed("[achievement]"));
		MinigameTests.Use("C64");
		Commands.Wait(Commands.FrameStep);
		Assert.True(Game.Printed("[achievement] ACH_0012_LOUDNESS"));

		MinigameTests.Use("Tapedeck");
		Assert.Equal(1, deck.mode);
		Assert.False(GameGlobals.tapedeckActive);
	}

	[Fact]
	public void WithoutPowerRadioAndTapedeckAreDeadUntilItIsBack()
	{
		Game.Play(0);
		GameGlobals.radioActive = true;
		GameGlobals.tape = 1;
		GameGlobals.tapedeckActive = true;
		SaveAndReload();
		Assert.Equal(2, GameGlobals.mainGame.objectTapedeck.mode);
		Assert.Null(GameObject.Find("item_Tape01Northpolyptica"));
		Assert.NotNull(GameObject.Find("item_Tape02Nightwatch"));

		GameGlobals.electricalLightEnabled = false;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(-1, GameGlobals.mainGame.objectRadio.mode);
		Assert.Equal(-1, GameGlobals.mainGame.objectTapedeck.mode);
		Assert.False(GameGlobals.radioActive || GameGlobals.tapedeckActive);
		Assert.False(Active(GameGlobals.mainGame.objectRadio.gameObject, "light"));

		GameGlobals.electricalLightEnabled = true;
		GoUse("Tapedeck");
		GoUse("Radio");
		Assert.True(GameGlobals.tapedeckActive && GameGlobals.radioActive);
	}

	[Fact]
	public void MicrowaveBurstsTheEggPutIn()
	{
		Game.Play(0);
		ObjectMikrowelle microwave = GameGlobals.microwave.GetComponent<ObjectMikrowelle>();
		GoUse("EggBrown02");
		GoUse("Mikrowelle/tuere");
		Assert.True(Game.WaitFor(() => microwave.mode == 2, 1f));
		Commands.Run("press E");
		Assert.Equal(2, GameGlobals.eggInMicrowave);
		Assert.Equal(1, microwave.eggPos.childCount);
		Assert.False(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Egg02Brown]);

		Commands.Run("press E");
		Assert.True(Game.WaitFor(() => microwave.mode == 4, 1f));
		Assert.True(Game.Printed("[sound] mikrowelleRun"));
		Assert.True(Game.WaitFor(() => GameGlobals.explodedEggs == 1, 9f));
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(0, microwave.eggPos.childCount);
		Assert.Equal(0, GameGlobals.eggInMicrowave);
		Assert.True(GameGlobals.itemCollected[61]);
		Assert.True(Game.Printed("[sound] eggExplosion"));
	}

	// of two eggs taken, Tab held with D chooses the one taken first, and that one goes into the microwave
	[Fact]
	public void TabWithDChoosesTheOtherEggForTheMicrowave()
	{
		Game.Play(0);
		GoUse("EggBrown01");
		GoUse("EggBrown02");
		Commands.Run("hold Tab D 0.5");
		Assert.Equal(InventoryController.InventoryIcon.Egg01Brown, GameGlobals.inventoryController.selectedInventoryIcon);
		GoUse("Mikrowelle/tuere");
		Commands.Wait(1f);
		Commands.Run("press E");
		Assert.Equal(1, GameGlobals.eggInMicrowave);
		Assert.True(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Egg02Brown]);
	}

	[Fact]
	public void SavedLampCandleCookerFireRadioTapeAndMicrowaveComeBack()
	{
		Game.Play(0);
		GameGlobals.electricLightStatus[0] = 1;
		GameGlobals.candleStatus[0] = true;
		GameGlobals.kerzenBrenndauer[0] = 0.6f;
		GameGlobals.statusBackofen = true;
		GameGlobals.kaminfeuerActive = true;
		GameGlobals.radioActive = true;
		GameGlobals.tape = 2;
		GameGlobals.tapedeckActive = true;
		GameGlobals.statusMikrowelle = 1;
		GameGlobals.eggInMicrowave = 2;
		SaveAndReload();
		ObjectKamin kamin = GameObject.Find("Kamin").GetComponent<ObjectKamin>();

		Assert.True(GameObject.Find("Deckenlampe/lightsource").GetComponent<Light>().enabled);
		Assert.NotNull(GameObject.Find("Kerzenhalter/kerzenPos/kerzeAnStufe2(Clone)"));
		Assert.True(Active(GameObject.Find("Herd"), "backofen_lampe_an"));
		Assert.True(kamin.fireIsOn && Active(kamin.gameObject, "light"));
		Assert.True(GameGlobals.mainGame.objectRadio.mode == 1 && Active(GameGlobals.mainGame.objectRadio.gameObject, "light"));
		Assert.Equal(2, GameGlobals.mainGame.objectTapedeck.mode);
		Assert.Equal(2, GameGlobals.microwave.GetComponent<ObjectMikrowelle>().mode);
		Assert.Equal(GameGlobals.microwave.transform.Find("eggPos"), GameObject.Find("EggBrown02").transform.parent);
	}

	[Fact]
	public void AlarmClockBlinksUntilThePowerFails()
	{
		Game.Play(0);
		GameObject wecker = GameObject.Find("Wecker");
		Light light = wecker.transform.Find("light").GetComponent<Light>();

		float brightest = 0f, darkest = 1f;
		for (int i = 0; i < 40; i++)
		{
			Commands.Wait(Commands.FrameStep);
			brightest = Mathf.Max(brightest, light.intensity);
			darkest = Mathf.Min(darkest, light.intensity);
		}
		Assert.Equal(1f, brightest);
		Assert.Equal(0f, darkest);

		GameGlobals.electricalLightEnabled = false;
		Commands.Wait(1f);
		Assert.False(light.gameObject.activeSelf);
		Assert.Equal(Color.black, wecker.GetComponent<Renderer>().materials[1].GetColor("_Color"));
	}

	[Fact]
	public void WallClockShowsTheGameTimeAndTicks()
	{
		Game.Play(0);
		Commands.Run("go Wanduhr");
		Commands.Wait(2.1f);

		Transform clock = GameObject.Find("Wanduhr").transform;
		int hours = GameGlobals.gameTimeHours, minutes = GameGlobals.gameTimeMinutes;
		Assert.Equal(0f, Mathf.DeltaAngle(6f * minutes, clock.Find("minutenzeiger").localEulerAngles.z), 2);
		Assert.Equal(0f, Mathf.DeltaAngle(30f * hours + 0.5f * minutes, clock.Find("stundenzeiger").localEulerAngles.z), 2);
		Assert.True(Game.Printed("[sound] wallclockTick") && Game.Printed("[sound] wallclockTock"));
	}
}
