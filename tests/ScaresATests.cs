using System;
using HighlightingSystem;
using UnityEngine;
using Xunit;

public class ScaresATests
{
	static T Effect<T>(string name) where T : Component
	{
		return GameObject.Find("ShockEffects/" + name).GetComponent<T>();
	}

	static Vector3 InFront(float up)
	{
		return GameGlobals.player.transform.position + GameGlobals.player.transform.forward * 1.2f + Vector3.up * up;
	}

	static bool Said(string textID)
	{
		return GameGlobals.hudDisplay.questText == Localization.Get(textID) || GameGlobals.hudDisplay.questText == Localization.Get(textID, true);
	}

	static GameObject Active(GameObject go)
	{
		go.SetActive(true);
		return go;
	}

	[Fact]
	public void ThePliersRepairThePhoneAndThePoliceCallEndsInTheNote()
	{
		Game.Play(1, "chapter_02.effectTelefonPolizeiEnabled=true");
		ShockTelefonPolizei phone = Effect<ShockTelefonPolizei>("EffectTelefonPolizei");
		phone.telefon.transform.position = InFront(1.2f);
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 30f));
		GameGlobals.inventoryController.collectInventoryItem(InventoryController.InventoryIcon.Zange);
		GameGlobals.inventoryController.selectedInventoryIcon = InventoryController.InventoryIcon.Zange;
		Game.Use("telefon");
		Assert.True(Game.Printed("[sound] phoneRepair"));
		Assert.True(Game.WaitFor(() => phone.mode == 3, 10f));
		Assert.True(phone.transform.Find("kabel_heil").gameObject.activeSelf);
		Game.Use("telefon");
		Assert.True(Game.Printed("[sound] phoneDial"));
		Assert.True(GameGlobals.playerDisabled);
		Assert.True(Game.WaitFor(() => Said("ID_POLICE_01"), 5f));
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.createLevelEndNotizNow, 60f));
		Assert.False(GameGlobals.playerDisabled);
	}

	[Fact]
	public void WithoutThePliersThePhoneStaysBroken()
	{
		Game.Play(1);
		ShockTelefonPolizei phone = Effect<ShockTelefonPolizei>("EffectTelefonPolizei");
		phone.telefon.transform.position = InFront(1.2f);
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 30f));
		GameGlobals.inventoryController.selectedInventoryIcon = InventoryController.InventoryIcon.NONE;
		Commands.Wait(0.1f);
		Game.Use("telefon");
		Assert.True(Said("ID_WIFE_41"));
		Assert.Equal(0, phone.mode);
		Assert.True(phone.transform.Find("kabel_los").gameObject.activeSelf);
	}

	[Fact]
	public void TheHusbandCallsOnTheAnsweringMachineAndPutsThePlayerUnderPressure()
	{
		Game.Play(1, "chapter_02.effectAnrufbeantworterEhemannEnabled=true", "chapter_02.anrufbeantworterMinDelay=0.1", "chapter_02.anrufbeantworterMaxDelay=0.1");
		ShockAnrufbeantworter machine = Effect<ShockAnrufbeantworter>("EffectAnrufbeantworter");
		Game.Room(8);
		Assert.True(Game.WaitFor(() => machine.mode == 2, 1f));
		GameGlobals.player.transform.position = Vector3.zero;
		Game.Room(7);
		Assert.True(Game.WaitFor(() => Said("ID_HUSBAND_CALL_01"), 5f));
		Assert.True(GameGlobals.playerUnderPressure && GameGlobals.playerCantMove);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.createLevelEndNotizNow, 60f));
		Assert.False(GameGlobals.playerUnderPressure || GameGlobals.playerCantMove);
	}

	[Fact]
	public void ThePowerFailureRemovesTheAnsweringMachine()
	{
		Game.Play(1, "chapter_02.electricityEnabled=false", "chapter_02.effectAnrufbeantworterEhemannEnabled=true");
		Assert.Null(GameObject.Find("ShockEffects/EffectAnrufbeantworter"));
	}

	// the hamster vanishes from its cage and turns up burst in the microwave
	static ShockHamster HamsterToKill()
	{
		Game.Play(1, "chapter_02.effectHamsterKillEnabled=true", "chapter_02.hamsterKillMinDelay=60", "chapter_02.hamsterKillMaxDelay=60");
		ShockHamster hamster = Effect<ShockHamster>("EffectHamster");
		hamster.delayKill = 0.1f;
		hamster.mikrowelle.transform.position = InFront(1.2f) + Vector3.right * 0.5f;
		hamster.mikrowelle.runTime = 0.5f;
		return hamster;
	}

	[Fact]
	public void TheHamsterVanishesAndIsFoundBurstInTheMicrowave()
	{
		ShockHamster hamster = HamsterToKill();
		Game.Room(1);
		Assert.True(Game.WaitFor(() => hamster.mode == 11, 1f));
		Assert.False(hamster.transform.Find("hamster").gameObject.activeSelf);
		Game.Room(14);
		hamster.kaefigTuere.parent.position = GameGlobals.player.transform.position + GameGlobals.player.transform.forward + Vector3.up * 0.8f;
		Commands.Run("look kaefig");
		Assert.True(Game.WaitFor(() => Said("ID_WIFE_24"), 3f));
		Assert.True(Game.WaitFor(() => hamster.mikrowelle.hamsterExplosionDone, 3f));
		Assert.True(Game.Printed("[sound] hamsterExplosion"));
		Game.Use("Mikrowelle/tuere");
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.createLevelEndNotizNow, 5f));
		Assert.True(Said("ID_WIFE_22"));
		Assert.True(hamster.transform.Find("hamster").gameObject.activeSelf);
	}

	[Fact]
	public void TheHamsterVanishesIsFoundInTheOvenOrTheFridgeAndGoesBackIntoItsCage()
	{
		Game.Play(1, "chapter_02.effectHamsterDisappearEnabled=true", "chapter_02.hamsterDisappearMinDelay=0.1", "chapter_02.hamsterDisappearMaxDelay=0.1");
		ShockHamster hamster = Effect<ShockHamster>("EffectHamster");
		GameObject caged = hamster.transform.Find("hamster").gameObject;
		Assert.False(caged.activeSelf);
		Game.Room(14);
		Vector3 start = GameGlobals.player.transform.position;
		hamster.kaefigTuere.parent.position = start + GameGlobals.player.transform.forward + Vector3.up * 0.8f;
		Commands.Run("look kaefig");
		Assert.True(Game.WaitFor(() => Said("ID_WIFE_15"), 3f));
		// in the kitchen: the oven or the fridge opened, the hamster in it taken
		Transform found = hamster.hamsterPosBackofen.childCount > 0 ? hamster.hamsterPosBackofen : hamster.hamsterPosKuehlschrank;
		GameGlobals.player.transform.position = found.position + new Vector3(0f, -1.6f, -1.2f);
		Game.Use(found == hamster.hamsterPosBackofen ? "Herd/backofen_tuere/griff_backofen" : "Kuehlschrank/kuehlschrank_tuere_oben/griff");
		Assert.True(Game.WaitFor(() => Said("ID_WIFE_16"), 3f));
		Game.Use("ItemHamster(Clone)/hamster_mesh");
		Assert.True(Game.Printed("[sound] takeHamster"));
		Assert.True(Game.WaitFor(() => Said("ID_WIFE_17"), 10f));
		// back at the cage with the hamster in hand
		GameGlobals.player.transform.position = start;
		GameGlobals.inventoryController.selectedInventoryIcon = InventoryController.InventoryIcon.Hamster;
		Game.Use("kaefig");
		Assert.True(Game.Printed("[sound] placeHamster"));
		Assert.True(caged.activeSelf);
		Assert.False(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.Hamster]);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.createLevelEndNotizNow, 3f));
		Assert.True(hamster.shockHamsterDisappearDone);
	}

	[Fact]
	public void TheHamsterStaysWhileThePlayerIsInItsRoom()
	{
		ShockHamster hamster = HamsterToKill();
		Game.Room(14);
		Commands.Wait(0.5f);
		Assert.Equal(10, hamster.mode);
		Assert.True(hamster.transform.Find("hamster").gameObject.activeSelf);
	}

	[Fact]
	public void TheToyCubesRearrangeWhileThePlayerIsAway()
	{
		Game.Play(1, "chapter_02.effectToyCubesEnabled=true", "chapter_02.toyCubesMinDelay=0.5", "chapter_02.toyCubesMaxDelay=0.5");
		ShockToyCubes cubes = Effect<ShockToyCubes>("EffectToyCubes");
		Game.Room(14);
		int group = GameGlobals.currentActiveToyCubeGroup;
		Commands.Wait(1f);
		Assert.True(cubes.cubeGroups[group].activeSelf);
		Game.Room(1);
		Assert.True(Game.WaitFor(() => cubes.cubeGroups[1 - group].activeSelf && !cubes.cubeGroups[group].activeSelf, 1f));
		Assert.Equal(1 - group, GameGlobals.currentActiveToyCubeGroup);
	}

	[Fact]
	public void TheToyTrainOpensTheDoorsLaysItsTrackAndRidesAtThePlayer()
	{
		Game.Play(1, "chapter_02.effectToyTrainEnabled=true", "chapter_02.toyTrainMinDelay=60", "chapter_02.toyTrainMaxDelay=60");
		ShockToyTrain train = Effect<ShockToyTrain>("EffectToyTrain");
		GameGlobals.player.transform.position = new Vector3(2f, 0f, 0f);
		train.delay = 0.1f;
		Commands.Wait(1f);
		Assert.Equal(1, train.mode);
		GameGlobals.player.transform.position = Vector3.zero;
		Assert.True(Game.WaitFor(() => train.mode == 5, 6f));
		Assert.True(GameGlobals.playerDisabled && GameGlobals.playerUnderPressure);
		Assert.True(train.door1.doorMode != 0 && train.door2.doorMode != 0 && train.door3.doorMode != 0);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.createLevelEndNotizNow, 3f));
		Assert.True(train.partList[1].activeSelf);
		Assert.True(Game.Printed("[sound] toyTrainAppear") && Game.Printed("[sound] shock_instant_04"));
		Assert.False(GameGlobals.playerDisabled);
		Assert.False(train.gameObject.activeSelf);
	}

	[Fact]
	public void TheCymbalMonkeyPlaysAndLaughs()
	{
		Game.Play(1);
		GameObject monkey = Game.Place("Monkey", InFront(1f));
		monkey.AddComponent<Animation>();
		monkey.AddComponent<ToyTrainMonkey>();
		Active(monkey);
		Commands.Wait(0.2f);
		Assert.True(monkey.GetComponent<Animation>().IsPlaying("cymbals"));
		Assert.True(Game.Printed("[sound] monkeyCymbals"));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] monkeyLaugh"), 3f));
	}

	static ShockWindGust WindGust(bool useStartingTime)
	{
		Game.Play(1);
		GameObject go = Game.Place("WindGust", Vector3.zero);
		ShockWindGust gust = go.AddComponent<ShockWindGust>();
		gust.useStartingTime = useStartingTime;
		gust.startTimeHours = 16;
		gust.startTimeMinutes = 30;
		Active(go);
		Commands.Wait(Commands.FrameStep);
		gust.delay = 0.1f;
		return gust;
	}

	[Fact]
	public void AWindGustBlowsThroughThePlayersRoom()
	{
		WindGust(false);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] windGust"), 1f));
	}

	[Fact]
	public void TheWindGustWaitsForItsStartingTime()
	{
		ShockWindGust gust = WindGust(true);
		GameGlobals.gameTimeHours = 16;
		GameGlobals.gameTimeMinutes = 0;
		Commands.Wait(0.5f);
		Assert.Equal(0, gust.mode);
		Assert.False(Game.Printed("[sound] windGust"));
		GameGlobals.gameTimeHours = 17;
		GameGlobals.gameTimeMinutes = 10;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(1, gust.mode);
	}

	[Fact]
	public void ACarPassesByOutside()
	{
		Game.Play(1, "chapter_02.soundCarPassbyMinTime=0.1", "chapter_02.soundCarPassbyMaxTime=0.2");
		Assert.True(Game.WaitFor(() => Game.lines.Exists(l => l.StartsWith("[sound] sound")), 1f));
	}

	[Fact]
	public void TheChurchBellRings()
	{
		Game.Play(1);
		Game.Room(0);
		Effect<SoundChurchbells>("SoundChurchBells").delay = 0.1f;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] churchbell"), 1f));
	}

	[Fact]
	public void TheGrassRustles()
	{
		Game.Play(1, "chapter_02.soundGrassMoveMinTime=0.1", "chapter_02.soundGrassMoveMaxTime=0.2");
		Game.Room(0);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] foliageMove"), 1f));
	}

	[Fact]
	public void TheHamsterSqueaks()
	{
		Game.Play(1);
		GameObject go = Active(Game.Place("Hamster", InFront(1f)));
		SoundHamsterSqweese squeak = go.AddComponent<SoundHamsterSqweese>();
		Commands.Wait(Commands.FrameStep);
		squeak.delay = 0.1f;
		Game.Room(14);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] ratSqueak"), 1f));
	}

	[Fact]
	public void AnOwlCalls()
	{
		Game.Play(1, "chapter_02.soundOwlMinTime=0.1", "chapter_02.soundOwlMaxTime=0.2");
		Game.Room(0);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] owl"), 1f));
	}

	[Fact]
	public void TheHouseRumblesWithTheAllowedNoiseAndReportsTheScare()
	{
		Game.Play(1, "chapter_02.effectRumbleInTheHouseEnabled=true", "chapter_02.rumbleInTheHouseRumble1Allowed=false", "chapter_02.rumbleInTheHouseRumble2Allowed=false", "chapter_02.rumbleInTheHouseRattleAllowed=false", "chapter_02.rumbleInTheHouseSqueakAllowed=false", "chapter_02.rumbleInTheHouseTockAllowed=false", "chapter_02.rumbleInTheHouseWinchAllowed=false");
		Effect<RandomSoundRumbleInTheHouse>("EffectRumbleInTheHouse").delay = 0.1f;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] randomNoiseCreak"), 1f));
		Assert.False(Game.Printed("[sound] rumble"));
		Assert.True(GameGlobals.scareDetection.isBusy);
	}

	static GameObject Balloon(params string[] children)
	{
		GameObject go = Game.Place("Ballon", InFront(1f), children);
		go.AddComponent<MeshRenderer>();
		go.AddComponent<LODDynamics>();
		return go;
	}

	[Fact]
	public void ABalloonInflatesNearThePlayerAndPops()
	{
		Game.Play(1);
		GameObject go = Balloon();
		ShockBallon balloon = go.AddComponent<ShockBallon>();
		balloon.inflateOnTime = balloon.explodeOnTime = balloon.doScareSound = true;
		balloon.explodeEffect = Resources.Load<GameObject>("balloon_explosion");
		Active(go);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] balloon_inflate"), 5f));
		Assert.True(Game.WaitFor(() => balloon.mode == 2, 4f));
		balloon.delay = 0.1f;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] balloon_pop"), 1f));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.False(go.GetComponent<Renderer>().enabled);
		Assert.True(Game.WaitFor(() => go == null, 4f));
	}

	static ShockBallonSchnur BalloonOnAString(Vector3 position)
	{
		Game.Play(1);
		GameObject go = Balloon("ballon");
		go.transform.position = position;
		ShockBallonSchnur balloon = go.AddComponent<ShockBallonSchnur>();
		balloon.explodeOnTime = true;
		balloon.delay = 0.2f;
		balloon.explodeEffect = Resources.Load<GameObject>("balloon_explosion");
		Active(go);
		return balloon;
	}

	[Fact]
	public void ABalloonOnAStringPopsNearThePlayer()
	{
		ShockBallonSchnur balloon = BalloonOnAString(InFront(1f));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] balloon_pop"), 1f));
		Assert.Equal(1, balloon.mode);
		Assert.Null(balloon.transform.Find("ballon"));
	}

	[Fact]
	public void ABalloonOnAStringWaitsForThePlayerToComeNear()
	{
		ShockBallonSchnur balloon = BalloonOnAString(new Vector3(8f, 1f, 0f));
		Commands.Wait(1f);
		Assert.Equal(0, balloon.mode);
		GameGlobals.player.transform.position = new Vector3(7f, 0f, 0f);
		Assert.True(Game.WaitFor(() => balloon.mode == 1, 5f));
	}

	// bats or ravens: each flies from its place to its destPos
	static GameObject Flock(string name, Vector3 position)
	{
		GameObject go = Game.Place(name, position, "bird/destPos");
		go.transform.Find("bird").gameObject.AddComponent<Animation>();
		go.transform.Find("bird/destPos").position = position + new Vector3(0f, 5f, 20f);
		return go;
	}

	[Fact]
	public void BatsTakeOffWhenThePlayerComesNear()
	{
		Game.Play(1);
		GameObject go = Flock("Bats", new Vector3(2f, 1f, 8f));
		ShockBatStart bats = go.AddComponent<ShockBatStart>();
		Active(go);
		Commands.Wait(0.5f);
		Assert.Equal(0, bats.mode);
		GameGlobals.player.transform.position = new Vector3(2f, 0f, 6f);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] owlWingFlap"), 1f));
		Assert.True(Game.Printed("[sound] shock_subtle_0"));
		Assert.True(GameGlobals.scareDetection.isBusy);
		Assert.True(Game.WaitFor(() => bats.mode == -1, 10f));
		Assert.Null(go.transform.Find("bird"));
	}

	[Fact]
	public void RavensTakeOffWhenTriggered()
	{
		Game.Play(1);
		GameObject go = Flock("Ravens", new Vector3(2f, 1f, 30f));
		ShockRavenStart ravens = go.AddComponent<ShockRavenStart>();
		Active(go);
		ravens.triggerNow = true;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] crowsTakeoff"), 1f));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.True(Game.WaitFor(() => ravens.mode == -1, 10f));
	}

	[Fact]
	public void APaintingChangesOnlyBehindThePlayer()
	{
		Game.Play(1);
		GameObject go = Game.Place("Paintings", Vector3.zero, "painting/var1", "painting/var2");
		go.transform.Find("painting").position = InFront(1f);
		ShockPaintingsXChange paintings = go.AddComponent<ShockPaintingsXChange>();
		paintings.minDelay = paintings.maxDelay = 0.3f;
		Active(go);
		Commands.Wait(1f);
		Assert.True(go.transform.Find("painting/var1").gameObject.activeSelf);
		go.transform.Find("painting").position = GameGlobals.player.transform.position - GameGlobals.player.transform.forward * 2f;
		Assert.True(Game.WaitFor(() => go.transform.Find("painting/var2").gameObject.activeSelf, 1f));
		Assert.False(go.transform.Find("painting/var1").gameObject.activeSelf);
	}

	[Fact]
	public void ThePhoneRingsAndScaresAPlayerNearIt()
	{
		Game.Play(1, "chapter_02.effectPhoneRingEnabled=true", "chapter_02.phoneRingMinDelay=0.3", "chapter_02.phoneRingMaxDelay=0.3");
		ShockPhoneRing ring = Effect<ShockPhoneRing>("EffectPhoneRing");
		Game.Room(ring.roomID + 1);
		Commands.Wait(0.5f);
		Assert.False(GameGlobals.scareDetection.isBusy);
		Game.Room(ring.roomID);
		GameGlobals.player.transform.position = ring.phone.transform.position;
		Assert.True(Game.WaitFor(() => GameGlobals.scareDetection.isBusy, 1f));
		Assert.True(Game.Printed("[sound] phoneRing") && GameGlobals.hudDisplay.showScreenFlash);
	}

	[Fact]
	public void ThePianoStrikesOnceWhenThePlayerIsInItsRoom()
	{
		Game.Play(1, "chapter_02.effectPianoEnabled=true", "chapter_02.pianoMinDelay=0.1", "chapter_02.pianoMaxDelay=0.1");
		ShockPianoDing piano = Effect<ShockPianoDing>("EffectPianoDing");
		Game.Room(piano.roomID + 1);
		Commands.Wait(5f);
		Assert.Equal(1, piano.mode);
		Game.Room(piano.roomID);
		Assert.True(Game.WaitFor(() => piano.mode == -1, 5f));
		Assert.True(Game.Printed("[sound] shockPiano") && GameGlobals.scareDetection.isBusy);
	}

	[Fact]
	public void TheSoftPianoHitDoesNotScare()
	{
		Game.Play(1, "chapter_02.effectPianoEnabled=true", "chapter_02.effectPianoHardEnabled=false", "chapter_02.pianoMinDelay=0.1", "chapter_02.pianoMaxDelay=0.1");
		Game.Room(Effect<ShockPianoDing>("EffectPianoDing").roomID);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shockPianoHit"), 5f));
		Assert.False(GameGlobals.scareDetection.isBusy);
	}

	[Fact]
	public void InChapterFifteenTheWindowsAreBoardedUpAndTheNoteAppears()
	{
		Game.Play(14, "chapter_15.windowLockMinDelay=0.1", "chapter_15.windowLockMaxDelay=0.1", "chapter_15.prisonStateLockInThisChapter=true",
			"chapter_15.minDelayToLockWindowsAfterClose=0.1", "chapter_15.maxDelayToLockWindowsAfterClose=0.1");
		ShockPrisonedInHouse prison = Effect<ShockPrisonedInHouse>("EffectPrisonedInHouse");
		Game.Room(6);
		Commands.Wait(1f);
		Assert.Equal(1, prison.mode);
		Game.Room(1);
		Assert.True(Game.WaitFor(() => prison.mode == 4, 20f));
		Assert.True(GameGlobals.playerUnderPressure);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.notizToFind[0].activeSelf, 12f));
		Assert.True(prison.transform.Find("brett_00").gameObject.activeSelf);
		Assert.True(Game.Printed("[sound] windowBretter"));
		Assert.False(GameGlobals.playerUnderPressure);
	}
}
