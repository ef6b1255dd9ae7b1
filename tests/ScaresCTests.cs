// Tests of the house's scares (dolls, doorbell, doors, tricycle, shadows, dog, mirror, swarms, furniture, Morse, neighbour,
// ice-cream van, erotic scare, footstep follower, girl in the door) as the chapter that enables them sets them up.
using System;
using UnityEngine;
using Xunit;

public class ScaresCTests
{
	static T Effect<T>(string name) where T : Component
	{
		return GameObject.Find("ShockEffects/" + name).GetComponent<T>();
	}

	static int Count(string text)
	{
		return Game.lines.FindAll(l => l.Contains(text)).Count;
	}

	[Fact]
	public void JackInTheBoxPlaysItsTuneWhenCrankedAndJumpsOut()
	{
		Game.Play(6, "chapter_07.dollJackInTheBoxEnabled=true");
		Transform box = GameObject.Find("ShockEffects/DollJackInTheBox/JackInTheBoxDoll").transform;
		Commands.Run("go M_Box");
		Commands.Run("press E");
		Assert.True(Game.Printed("[sound] jackMusic"));
		Assert.True(box.GetComponent<Animation>().IsPlaying("handle"));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] jackScare"), 5f));
		Assert.True(box.GetComponent<Animation>().IsPlaying("jumpOut"));
	}

	[Fact]
	public void JackInTheBoxOnFirstAppearanceComesOnlyAfterItsDelayAndOutsideTheNursery()
	{
		Game.Play(6, "chapter_07.dollJackInTheBoxEnabled=true", "chapter_07.jackFirstAppearance=true");
		ShockDollJackInTheBox jack = Effect<ShockDollJackInTheBox>("DollJackInTheBox");
		GameObject box = jack.transform.Find("JackInTheBoxDoll").gameObject;
		Assert.False(box.activeSelf);
		Commands.Run("go DollJackInTheBox");
		jack.jackDelay = 0f;
		Commands.Wait(0.5f);
		Assert.False(box.activeSelf);
		Commands.Run("go Flashlight");
		Assert.True(box.activeSelf);
		Assert.Equal(2, jack.mode);
	}

	[Fact]
	public void LaughingDollBreathesWhenThePlayerIsInItsRoom()
	{
		Game.Play(6, "chapter_07.dollLaughingEnabled=true", "chapter_07.dollLaughingLevel=CreepLevel01", "chapter_07.dollLaughingMinDelay=0.5", "chapter_07.dollLaughingMaxDelay=0.5");
		Animation anim = GameObject.Find("ShockEffects/DollLaughing/LaughingDoll").GetComponent<Animation>();
		Commands.Wait(1f);
		Assert.False(anim.IsPlaying("breath"));
		Commands.Run("go DollLaughing");
		Assert.True(Game.WaitFor(() => anim.IsPlaying("breath"), 1f));
	}

	[Fact]
	public void MonkeyLaughsOnceThePlayerIsInItsRoom()
	{
		Game.Play(6, "chapter_07.dollMonkeyEnabled=true", "chapter_07.dollMonkeyLevel=CreepLevel02", "chapter_07.dollMonkeyMinDelay=0.5", "chapter_07.dollMonkeyMaxDelay=0.5");
		Commands.Wait(1f);
		Assert.False(Game.Printed("[sound] monkeyLaugh"));
		Commands.Run("go DollMonkey");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] monkeyLaugh"), 7f));
		Assert.True(GameObject.Find("ShockEffects/DollMonkey/Monkey").GetComponent<Animation>().IsPlaying("breath"));
	}

	[Fact]
	public void TheDoorbellRingsWhileThePlayerIsAwayThenTheClownAtTheDoorWavesAndLeavesNightfall()
	{
		Game.Play(6, "chapter_07.effectDoorbellEnabled=true", "chapter_07.doorbellEventEnabled=true", "chapter_07.doorbellMinDelay=0.2", "chapter_07.doorbellMaxDelay=0.2");
		ShockDoorbell doorbell = Effect<ShockDoorbell>("EffectDoorbell");
		Commands.Wait(0.5f);
		Assert.False(doorbell.nightfallModul.activeSelf);
		// it rings once, twice, three times while the player is in the kitchen, each after he has been to the door
		foreach (string ring in new[] { "doorbellSingle", "doorbellDouble", "doorbellTripple" })
		{
			Commands.Run("go Herd");
			doorbell.delay = 0f;
			Assert.True(Game.WaitFor(() => Game.Printed("[sound] " + ring), 1f));
			Commands.Run("go EffectDoorbell");
		}
		Commands.Run("look EffectDoorbell/clown");
		Assert.Equal(11, doorbell.mode);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_instant_03"), 9f));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.True(doorbell.nightfallModul.activeSelf);
	}

	[Fact]
	public void ADoorCreaksOpenABitFromItsSpotAndSlamsWhenThePlayerComesClose()
	{
		Game.Play(6, "chapter_07.effectDoorsEnabled=true", "chapter_07.doorsMinDelay=0.5", "chapter_07.doorsMaxDelay=0.5");
		ObjectDoor door = GameObject.Find("ShockEffects/EffectDoors/doors/door").GetComponent<ObjectDoor>();
		Assert.Equal(RoomInfo.Room.BADEZIMMER, Game.RoomOf("ToiletteUnten"));
		Commands.Wait(1f);
		Assert.Equal(0, door.doorMode);
		Assert.Equal(RoomInfo.Room.ENDING, Game.RoomOf("EffectDoors/doors/door/triggerPos"));
		Assert.True(Game.WaitFor(() => door.doorMode == 9, 2f));
		Assert.True(Game.Printed("[sound] doorSlowOpen"));
		Commands.Wait(1f);
		Assert.Equal(9, door.doorMode);
		Commands.Run("go EffectDoors/doors/door");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] doorHardClose"), 1f));
	}

	[Fact]
	public void ShadowsPlayWhenTheChapterEnablesThemAndGoOtherwise()
	{
		Game.Start(GameGlobals.LevelMainScene, 6, "chapter_07.effectShadowsEnabled=true");
		GameObject shadows = GameObject.Find("ShockEffects/EffectShadows");
		Assert.True(shadows.transform.Find("shadowAnims/shadow").GetComponent<Animation>().isPlaying);
		Assert.Null(shadows.GetComponent<ShockShadows>());

		Game.Play(6);
		Assert.Null(GameObject.Find("ShockEffects/EffectShadows"));
	}

	[Fact]
	public void AShadowFadesInWithDistanceAndVanishesUnderTheFlashlight()
	{
		Game.Play(0);
		GameObject ghost = GameObject.Find("ShadowDisappear");
		Renderer renderer = ghost.GetComponent<Renderer>();
		GameGlobals.player.transform.position = ghost.transform.position + new Vector3(0f, 0f, -6f);
		Commands.Wait(2.5f);
		Assert.Equal(0.75f * 0.6f, renderer.materials[0].GetColor("_Color").a, 2);
		GameGlobals.flashlightActive = true;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(0f, renderer.materials[0].GetColor("_Color").a);
	}

	[Fact]
	public void AShadowBurstsWithAFlashWhenThePlayerComesNear()
	{
		Game.Play(0);
		GameObject ghost = GameObject.Find("ShadowExplode");
		Renderer renderer = ghost.transform.Find("shadow").GetComponent<Renderer>();
		GameGlobals.player.transform.position = ghost.transform.position + new Vector3(0f, 0f, -3f);
		Commands.Wait(0.5f);
		Assert.True(renderer.enabled);
		GameGlobals.player.transform.position += new Vector3(0f, 0f, 2f);
		Commands.Wait(Commands.FrameStep);
		Assert.False(renderer.enabled);
		Assert.True(ghost.transform.Find("shadow/particles").gameObject.activeSelf);
		Assert.True(Game.Printed("[sound] shock_instant_09"));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Commands.Wait(2.2f);
		Assert.True(ghost == null);
	}

	[Fact]
	public void TheSmallDogBarksAfterItsDelay()
	{
		Game.Play(6, "chapter_07.shockSmallDogKillEnabled=false", "chapter_07.shockSmallDogMinTime=0.5", "chapter_07.shockSmallDogMaxTime=0.5");
		Game.Room(0);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] smallDog"), 2f));
		Assert.Null(GameObject.Find("ShockEffects/EffectSmallDog/clown"));
	}

	[Fact]
	public void TheKilledDogDiesWhileThePlayerIsInTheDiningRoomThenTheClownStandsAtItsWindow()
	{
		Game.Play(6, "chapter_07.shockSmallDogMinTime=100", "chapter_07.shockSmallDogMaxTime=100");
		ShockSmallDog dog = Effect<ShockSmallDog>("EffectSmallDog");
		dog.killDelay = 0f;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] smallDogAgressive"), 1f));
		Commands.Wait(3f);
		Assert.Equal(2, dog.mode);
		Assert.Equal(2, Game.RoomOf("Fenster_Esszimmer"));
		Assert.True(Game.WaitFor(() => dog.mode == 5, 5f));
		Assert.True(Game.Printed("[sound] nf_dog_outdoor_die_02"));
		Commands.Run("look Schwingtuer");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] windowSlamOpen"), 0.5f));
		Assert.True(dog.transform.Find("clown").gameObject.activeSelf);
		Commands.Run("look EffectSmallDog/clown/Body");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_instant_07"), 3.5f));
		Assert.True(GameGlobals.chapterDefines.createLevelEndNotizNow);
	}

	[Fact]
	public void TheBedroomMirrorFallsWhenSeenAndTiltedBackShowsTheClown()
	{
		Game.Play(6, "chapter_07.effectSpiegelSchlafzimmerEnabled=true", "chapter_07.spiegelSchlafzimmerClownEnabled=true", "chapter_07.spiegelSchlafzimmerMinDelay=0.2", "chapter_07.spiegelSchlafzimmerMaxDelay=0.2");
		ShockSpiegelSchlafzimmer mirror = Effect<ShockSpiegelSchlafzimmer>("EffectSpiegelSchlafzimmer");
		Commands.Wait(1f);
		Assert.Equal(0, mirror.mode);
		Commands.Run("go EffectSpiegelSchlafzimmer/spiegel");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] mirrorDown"), 5f));
		Assert.True(Game.WaitFor(() => mirror.mode == 4, 2f));
		Game.Use("EffectSpiegelSchlafzimmer/spiegel");
		Assert.True(Game.Printed("[sound] mirrorUp"));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_instant_01"), 2f));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
	}

	// the player at a swarm's trigger
	static GameObject Swarm(string name)
	{
		GameObject swarm = GameObject.Find(name);
		GameGlobals.player.transform.position = swarm.transform.position;
		Commands.Wait(Commands.FrameStep);
		return swarm;
	}

	[Fact]
	public void RatsRunAlongTheirWaypointsWhenThePlayerComesNear()
	{
		Game.Play(0);
		GameObject rat = GameObject.Find("RatSwarm").transform.Find("rats/a").gameObject;
		Commands.Wait(0.5f);
		Assert.False(rat.activeSelf);
		ShockMassiveRatRun run = Swarm("RatSwarm").GetComponent<ShockMassiveRatRun>();
		Assert.True(Game.Printed("[sound] shock_subtle_01"));
		Assert.True(rat.activeSelf);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_riser_500ms_05"), 2f));
		Assert.True(Game.WaitFor(() => run.mode == -1, 5f));
		Assert.False(rat.activeSelf);
		Assert.True(Game.Printed("[sound] ratSqueak"));
	}

	[Fact]
	public void SpidersRunAlongTheirWaypointsWhenThePlayerComesNear()
	{
		Game.Play(0);
		GameObject swarm = Swarm("SpiderSwarm");
		ShockMassiveSpiderRun run = swarm.GetComponent<ShockMassiveSpiderRun>();
		Assert.True(swarm.transform.Find("spiders/b").gameObject.activeSelf);
		Assert.True(Game.WaitFor(() => GameGlobals.hudDisplay.screenFlashValue == run.flashScreenValue, 2f));
		Assert.True(Game.WaitFor(() => run.mode == -1, 5f));
		Assert.False(swarm.transform.Find("spiders/b").gameObject.activeSelf);
	}

	[Fact]
	public void StackedFurnitureAppearsOutsideTheHallAndAsksForTheNote()
	{
		Game.Play(6, "chapter_07.effectMoebelStapelEnabled=true", "chapter_07.moebelStapelMinDelay=0.5", "chapter_07.moebelStapelMaxDelay=0.5");
		ShockMoebelStapel stapel = Effect<ShockMoebelStapel>("EffectMoebelStapel");
		GameObject chair = new GameObject("chair");
		stapel.objectsToDeactivate = new[] { chair };
		Commands.Wait(1f);
		Assert.False(stapel.transform.Find("furniture").gameObject.activeSelf);
		Game.Room(5);
		Assert.True(stapel.transform.Find("furniture").gameObject.activeSelf);
		Assert.False(chair.activeSelf);
		Assert.True(Game.Printed("[sound] rumble"));
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.notizToFind[0].activeSelf, 0.2f));
	}

	[Fact]
	public void EroticScareShowsOnceAfterItsDelayButNotDuringAnAtariGame()
	{
		Game.Play(6, "chapter_07.effectEroticScare=true", "chapter_07.eroticScareMinDelay=0.5", "chapter_07.eroticScareMaxDelay=0.5");
		GameGlobals.atariGameIsPlaying = true;
		Commands.Wait(1f);
		Assert.False(Game.Printed("[sound] eroticScare"));
		GameGlobals.atariGameIsPlaying = false;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] eroticScare"), 1f));
		Assert.True(GameGlobals.hudDisplay.showEroticScare);
		Assert.False(Effect<ShockEroticScare>("EffectEroticScare").scareEnabled);
	}

	[Fact]
	public void TheIceCreamVanStopsAtAWaypointAndRestartsWithItsMelodyAskingForChapterElevensNote()
	{
		Game.Play(10, "chapter_11.effectEiswagenEnabled=true", "chapter_11.eiswagenMinDelay=0.2", "chapter_11.eiswagenMaxDelay=0.2");
		ShockEiswagen van = Effect<ShockEiswagen>("EffectEiswagen");
		Assert.True(Game.WaitFor(() => van.mode == 2, 31f));
		Assert.True(Game.Printed("[sound] Eiswagen") && Game.Printed("[sound] soundMotor"));
		Assert.False(van.transform.Find("Eiswagen/lights").gameObject.activeSelf);
		van.delay = 0f;
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(1, van.mode);
		Assert.True(van.transform.Find("Eiswagen/lights").gameObject.activeSelf);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.notizToFind[0].activeSelf, 0.2f));
	}

	[Fact]
	public void FurnitureSwapsItsGroupAfterTheDelayButNotWhileThePlayerIsInABlockedRoom()
	{
		Game.Play(6, "chapter_07.effectFurnitureXChangeEnabled=true", "chapter_07.furnitureXChangeMinDelay=0.3", "chapter_07.furnitureXChangeMaxDelay=0.3");
		ShockFurnitureXChange xchange = Effect<ShockFurnitureXChange>("EffectFurnitureXChange");
		Assert.True(xchange.groupVar1[0].activeSelf);
		Game.Room(RoomInfo.Room.KUECHE);
		Commands.Wait(1f);
		Assert.True(xchange.groupVar1[0].activeSelf);
		Game.Room(1);
		Assert.False(xchange.groupVar1[0].activeSelf);
		Assert.True(xchange.groupVar2[0].activeSelf);
		Assert.False(GameGlobals.furnitureGroup1Active[0]);
		Assert.True(Game.Printed("[sound] rumble"));
	}

	[Fact]
	public void FootstepsFollowThePlayerOverTheGroundTheyWalkedAndBreatheWhenTheFlashlightIsOn()
	{
		Game.Play(6, "chapter_07.footstepFollowerMinTime=0.2", "chapter_07.footstepFollowerMaxTime=0.2", "Main.useStaticValues=true", "Main.staticGroundtyp=WOOD");
		GameGlobals.flashlightActive = true;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] ghostBreath"), 25f));
		Assert.Equal(10, Count("[sound] footstepWoodFast"));
	}

	[Fact]
	public void TheDollsLockThePlayerInTheirRoomOneByOneLaughAndVanishLeavingTheNote()
	{
		Game.Play(6, "chapter_07.effectDollsExtremeEnabled=true", "chapter_07.dollsExtremeMinDelay=0.2", "chapter_07.dollsExtremeMaxDelay=0.2");
		ShockDollsExtreme dolls = Effect<ShockDollsExtreme>("EffectDollsExtreme");
		Assert.True(Game.WaitFor(() => dolls.transform.Find("Monkey").gameObject.activeSelf, 0.5f));
		Assert.True(dolls.objectToRemove == null);
		Commands.Run("go EffectDollsExtreme");
		Assert.True(dolls.door.doorTempLocked);
		Assert.True(Game.Printed("[sound] doorGetLocked"));
		// each doll at its place once the player has come to it
		string[] names = { "BoyDoll", "BabyDoll", "HalloweenDoll", "LaughingDoll", "DemonicDoll" };
		for (int i = 0; i < names.Length; i++)
		{
			dolls.delay = 0f;
			Commands.Run("go EffectDollsExtreme/refPos" + (i + 1));
			Assert.True(dolls.transform.Find(names[i]).gameObject.activeSelf);
		}
		dolls.delay = 0f;
		Commands.Wait(Commands.FrameStep);
		Assert.True(GameGlobals.playerUnderPressure);
		Assert.True(Game.Printed("[sound] event_stinger_01") && Game.Printed("[sound] monkeyCymbals"));
		dolls.delay = 0f;
		Commands.Wait(Commands.FrameStep);
		Assert.False(GameGlobals.playerUnderPressure);
		Assert.False(dolls.transform.Find("BoyDoll").gameObject.activeSelf);
		Assert.False(dolls.door.doorTempLocked);
		Assert.True(Game.Printed("[sound] shock_instant_11"));
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.notizToFind[0].activeSelf, 0.2f));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] nf_clown_laugh_01"), 3.5f));
	}

	[Fact]
	public void TheTricycleRollsUnseenInTheGarageThenRacesAtThePlayerInRoomFour()
	{
		Game.Play(6, "chapter_07.dreiradMinDelay=0.5", "chapter_07.dreiradMaxDelay=0.5");
		ShockDreirad dreirad = Effect<ShockDreirad>("EffectDreirad");
		GameObject trike = dreirad.transform.Find("dreiradPos1").gameObject;
		Assert.True(Game.WaitFor(() => trike.activeSelf, 1f));
		Assert.False(dreirad.dreiradBase.activeSelf);
		// in the garage, the tricycle behind the player
		Assert.Equal(9, Game.RoomOf("Zange"));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] dreiradPos1"), 0.5f));
		Assert.True(Game.WaitFor(() => dreirad.mode == 4, 9f));
		Assert.Equal(9, Game.RoomOf("EffectDreirad/refPos1"));
		Assert.False(trike.activeSelf);
		Assert.Equal(4, Game.RoomOf("EffectDreirad/refPos2"));
		Assert.False(Game.Printed("[sound] shock_riser_1s_01"));
		Commands.Run("look EffectDreirad/garagentuere");
		Assert.True(GameGlobals.playerCantMove);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_riser_1s_01") && Game.Printed("[sound] dreiradPos2"), 0.2f));
		Assert.True(Game.WaitFor(() => dreirad.dreiradBase.activeSelf, 2f));
		Assert.False(GameGlobals.playerCantMove);
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.notizToFind[0].activeSelf, 0.2f));
	}

	[Fact]
	public void MorseSignalsLockThePlayerInUntilAnsweredThreeTimesWithTheFlashlight()
	{
		Game.Play(6, "chapter_07.effectMorsezeichenEnabled=true", "chapter_07.morsezeichenMinDelay=0.2", "chapter_07.morsezeichenMaxDelay=0.2");
		ShockMorsezeichen morse = Effect<ShockMorsezeichen>("EffectMorsezeichen");
		Commands.Run("go EffectMorsezeichen");
		Assert.True(GameObject.Find("Kellertuer").GetComponent<ObjectDoor>().doorTempLocked);
		Assert.True(Game.Printed("[sound] doorGetLocked"));
		morse.delay = 0f;
		Assert.True(Game.WaitFor(() => morse.mode == 4, 0.2f));
		for (int round = 0; round < 3; round++)
		{
			// one blink, then five answers
			morse.blinkCount = 1;
			Assert.True(Game.WaitFor(() => morse.mode == 6, 2f));
			for (int i = 0; i < 5; i++)
			{
				GameGlobals.flashlightActive = true;
				Commands.Wait(Commands.FrameStep);
				GameGlobals.flashlightActive = false;
				Commands.Wait(Commands.FrameStep);
			}
		}
		Assert.True(Game.Printed("[sound] morsezeichenKnocking"));
		Assert.False(morse.roomDoor.doorTempLocked);
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.True(GameGlobals.scareDetection.isBusy);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.notizToFind[0].activeSelf, 0.2f));
	}

	[Fact]
	public void TheNeighbourKnocksTalksThroughTheDoorAndTheClownAppears()
	{
		Game.Play(6, "chapter_07.effectNachbarEnabled=true", "chapter_07.nachbarMinDelay=0.2", "chapter_07.nachbarMaxDelay=0.2");
		ShockNachbar shock = Effect<ShockNachbar>("EffectNachbar");
		GameObject neighbour = shock.transform.Find("Nachbar").gameObject;
		Commands.Run("go Herd");
		Assert.True(neighbour.activeSelf);
		// at his spot by the door the player is held while the neighbour talks through it and the wife answers, then
		// the clown comes
		Commands.Run("go EffectNachbar");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_instant_03"), 60f));
		Assert.True(Game.Printed("[sound] doorKnock") && Game.Printed("[text] ID_NEIGHBOR_02") && Game.Printed("[sound] ID_WIFE_35"));
		Assert.True(Game.Printed("[sound] ID_NEIGHBOR_06") && Game.Printed("[sound] clownLaughShort"));
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.notizToFind[0].activeSelf, 1f));
		Assert.False(GameGlobals.playerDisabled);
		Assert.True(shock.vicky.activeSelf);
	}

	[Fact]
	public void TheGirlShowsInTheOpeningDoorOnHerOneInEightRollThenTheShockComes()
	{
		// the scene loaded again with the girl kept out until the seed: her roll is the first random number drawn after it
		Game.Play(6, "chapter_07.effectGirlInDoorEnabled=true");
		EngineHost.RegisterScene(GameGlobals.LevelMainScene, () => Scenes.Build(() => { Scenes.BuildMainScene(); GameObject.Find("ShockEffects/EffectGirlInDoor").SetActive(false); }));
		EngineHost.LoadScene(GameGlobals.LevelMainScene);
		Assert.True(Game.WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));
		GameObject girl = GameObject.Find("ShockEffects").transform.Find("EffectGirlInDoor").gameObject;
		EngineHost.Seed(14);
		girl.SetActive(true);
		Commands.Wait(Commands.FrameStep);
		Assert.False(girl.GetComponent<Renderer>().enabled);
		girl.GetComponent<ShockGirlInDoor>().delay = 0f;
		Commands.Run("go EffectGirlInDoor/door/griff_vorne");
		Commands.Run("press E");
		Assert.True(Game.WaitFor(() => girl.GetComponent<Renderer>().enabled, 0.6f));
		Assert.True(Game.WaitFor(() => GameGlobals.hudDisplay.showScreenFlash, 1f));
		Assert.True(Game.Printed("[sound] shock_instant_0"));
		Assert.True(GameGlobals.scareDetection.isBusy);
		Assert.True(Game.WaitFor(() => girl == null, 0.5f));
	}
}
