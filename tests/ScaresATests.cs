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

	[Fact]
	public void ThePliersTakenInTheGarageRepairThePhoneAndThePoliceCallEndsInTheNote()
	{
		Game.Play(1, "chapter_02.effectTelefonPolizeiEnabled=true");
		ShockTelefonPolizei phone = Effect<ShockTelefonPolizei>("EffectTelefonPolizei");
		Commands.Run("go Zange");
		Commands.Run("press E");
		Assert.True(Game.Printed("[sound] takeObject"));
		Assert.True(GameGlobals.itemCollected[55]);
		Commands.Run("go EffectTelefonPolizei/telefon");
		Commands.Run("press E");
		Assert.True(Game.Printed("[sound] phoneRepair"));
		Assert.True(Game.WaitFor(() => phone.mode == 3, 10f));
		Assert.True(phone.transform.Find("kabel_heil").gameObject.activeSelf);
		Game.Use("EffectTelefonPolizei/telefon");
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
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 30f));
		Commands.Run("go EffectTelefonPolizei/telefon");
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
		Commands.Run("go Gitarre");
		Assert.True(Game.WaitFor(() => machine.mode == 2, 1f));
		Commands.Run("go EffectAnrufbeantworter/anrufbeantworter");
		Assert.True(Game.WaitFor(() => Said("ID_HUSBAND_CALL_01"), 5f));
		Assert.True(GameGlobals.playerUnderPressure && GameGlobals.playerCantMove);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.createLevelEndNotizNow, 60f));
		Assert.False(GameGlobals.playerUnderPressure || GameGlobals.playerCantMove);
		// the call stored: the machine replays it in its room
		Assert.True(Game.WaitFor(() => !GameGlobals.hudDisplay.showQuestText, 10f));
		Commands.Run("go EffectAnrufbeantworter/anrufbeantworter");
		Commands.Run("press E");
		Assert.True(Game.WaitFor(() => Said("ID_HUSBAND_CALL_06") && Game.Printed("[sound] ID_HUSBAND_CALL_06"), 30f));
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
	public void TheToyCubesRearrangeWhileThePlayerIsAwayFromTheirRoom()
	{
		Game.Play(1, "chapter_02.effectToyCubesEnabled=true", "chapter_02.toyCubesMinDelay=100", "chapter_02.toyCubesMaxDelay=100");
		ShockToyCubes cubes = Effect<ShockToyCubes>("EffectToyCubes");
		int group = GameGlobals.currentActiveToyCubeGroup;
		Assert.Equal(14, Game.RoomOf("EffectToyCubes/cubeGroups/cubes_0" + group));
		cubes.delay = 0f;
		Commands.Wait(0.5f);
		Assert.True(cubes.cubeGroups[group].activeSelf);
		Commands.Run("go Flashlight");
		cubes.delay = 0f;
		Assert.True(Game.WaitFor(() => cubes.cubeGroups[1 - group].activeSelf && !cubes.cubeGroups[group].activeSelf, 1f));
		Assert.Equal(1 - group, GameGlobals.currentActiveToyCubeGroup);
	}

	[Fact]
	public void TheToyTrainOpensTheDoorsLaysItsTrackAndRidesAtThePlayer()
	{
		Game.Play(1, "chapter_02.effectToyTrainEnabled=true", "chapter_02.toyTrainMinDelay=0.1", "chapter_02.toyTrainMaxDelay=0.1");
		ShockToyTrain train = Effect<ShockToyTrain>("EffectToyTrain");
		// across its room, from the south door to the north one, over the spots that set it off
		Commands.Run("go EffectToyTrain/door2/griff_vorne");
		Assert.Equal(1, train.mode);
		Commands.Run("go EffectToyTrain/door1/griff_vorne");
		Assert.True(Game.WaitFor(() => train.mode == 5, 6f));
		Assert.True(GameGlobals.playerDisabled && GameGlobals.playerUnderPressure);
		Assert.True(train.door1.doorMode != 0 && train.door2.doorMode != 0 && train.door3.doorMode != 0);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.createLevelEndNotizNow, 10f));
		Assert.True(train.partList[1].activeSelf);
		Assert.True(Game.Printed("[sound] toyTrainAppear") && Game.Printed("[sound] shock_instant_04"));
		// the cymbal monkey on its last track part played and laughed while the train rode
		Assert.True(Game.Printed("[sound] monkeyCymbals") && Game.Printed("[sound] monkeyLaugh"));
		Assert.False(GameGlobals.playerDisabled);
		Assert.False(train.gameObject.activeSelf);
	}

	static ShockWindGust WindGust()
	{
		ShockWindGust gust = GameObject.Find("WindGust").GetComponent<ShockWindGust>();
		gust.delay = 0.1f;
		return gust;
	}

	[Fact]
	public void AWindGustBlowsOutTheCandlesInThePlayersRoom()
	{
		Game.Play(1, "WindGust.useStartingTime=false");
		ObjectCandleHolder candle = GameObject.Find("Kerze16").GetComponent<ObjectCandleHolder>();
		candle.lightStatus = ObjectCandleHolder.LightStatus.ON;
		Game.Room(15);
		WindGust();
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] windGust"), 1f));
		Assert.Equal(ObjectCandleHolder.LightStatus.OFF, candle.lightStatus);
	}

	// the chapter from a minute before the gust's half past four
	[Fact]
	public void TheWindGustWaitsForItsStartingTime()
	{
		Game.Play(1, "chapter_02.startTimeHours=16", "chapter_02.startTimeMinutes=29");
		ShockWindGust gust = WindGust();
		Commands.Wait(25f);
		Assert.Equal(0, gust.mode);
		Assert.False(Game.Printed("[sound] windGust"));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] windGust"), 6f));
		Assert.Equal((16, 30), (GameGlobals.gameTimeHours, GameGlobals.gameTimeMinutes));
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
	public void TheCagedHamsterPlaysIdleAndEatClipsAtRandom()
	{
		Game.Play(0);
		Animation animation = GameObject.Find("Hamsterkaefig/hamster").GetComponent<Animation>();
		animation["idle"].speed = 20f;
		animation["eat"].speed = 20f;
		bool idle = false, eat = false;
		Assert.True(Game.WaitFor(() => (idle |= animation.IsPlaying("idle")) & (eat |= animation.IsPlaying("eat")), 3f));
	}

	[Fact]
	public void TheHamsterSqueaksInItsRoom()
	{
		Game.Play(1);
		GameObject.Find("Hamsterkaefig/hamster").GetComponent<SoundHamsterSqweese>().delay = 0.1f;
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

	[Fact]
	public void ABalloonInflatesNearThePlayerAndPops()
	{
		Game.Play(1);
		ShockBallon balloon = GameObject.Find("Ballon").GetComponent<ShockBallon>();
		Commands.Run("go Ballon");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] balloon_inflate"), 5f));
		Assert.True(Game.WaitFor(() => balloon.mode == 2, 4f));
		balloon.delay = 0.1f;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] balloon_pop"), 1f));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.False(balloon.GetComponent<Renderer>().enabled);
		Assert.True(Game.WaitFor(() => balloon == null, 4f));
	}

	[Fact]
	public void ABalloonOnAStringWaitsForThePlayerToComeNearThenPops()
	{
		Game.Play(1);
		ShockBallonSchnur balloon = GameObject.Find("BallonSchnur").GetComponent<ShockBallonSchnur>();
		balloon.delay = 0.1f;
		Commands.Wait(1f);
		Assert.Equal(0, balloon.mode);
		Commands.Run("go BallonSchnur");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] balloon_pop"), 5f));
		Assert.Equal(1, balloon.mode);
		Assert.Null(balloon.transform.Find("ballon"));
	}

	[Fact]
	public void BatsTakeOffWhenThePlayerComesNear()
	{
		Game.Play(1);
		ShockBatStart bats = GameObject.Find("Bats").GetComponent<ShockBatStart>();
		Commands.Wait(0.5f);
		Assert.Equal(0, bats.mode);
		Commands.Run("go Bats");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] owlWingFlap"), 1f));
		Assert.True(Game.Printed("[sound] shock_subtle_0"));
		Assert.True(GameGlobals.scareDetection.isBusy);
		Assert.True(Game.WaitFor(() => bats.mode == -1, 10f));
		Assert.Null(bats.transform.Find("bird"));
	}

	[Fact]
	public void RavensTakeOffWhenThePlayerComesNear()
	{
		Game.Play(1);
		ShockRavenStart ravens = GameObject.Find("Ravens").GetComponent<ShockRavenStart>();
		GameGlobals.player.transform.position = ravens.transform.position + new Vector3(-2f, -1f, 0f);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] crowsTakeoff"), 1f));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.True(Game.WaitFor(() => ravens.mode == -1, 10f));
	}

	[Fact]
	public void APaintingChangesOnlyBehindThePlayer()
	{
		Game.Play(1, "Paintings.minDelay=0.3", "Paintings.maxDelay=0.3");
		Transform painting = GameObject.Find("Paintings/painting").transform;
		// facing north, the painting ahead, then passed
		GameGlobals.player.transform.position = painting.position + new Vector3(0f, -1.6f, -2f);
		Commands.Wait(1f);
		Assert.True(painting.Find("var1").gameObject.activeSelf);
		GameGlobals.player.transform.position = painting.position + new Vector3(0f, -1.6f, 2f);
		Assert.True(Game.WaitFor(() => painting.Find("var2").gameObject.activeSelf, 1f));
		Assert.False(painting.Find("var1").gameObject.activeSelf);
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
		Commands.Wait(5f);
		Assert.Equal(1, piano.mode);
		Commands.Run("go Klavier");
		Assert.True(Game.WaitFor(() => piano.mode == -1, 5f));
		Assert.True(Game.Printed("[sound] shockPiano") && GameGlobals.scareDetection.isBusy);
	}

	[Fact]
	public void TheSoftPianoHitDoesNotScare()
	{
		Game.Play(1, "chapter_02.effectPianoEnabled=true", "chapter_02.effectPianoHardEnabled=false", "chapter_02.pianoMinDelay=0.1", "chapter_02.pianoMaxDelay=0.1");
		Commands.Run("go Klavier");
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
