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

	// puts an object 1.2 m in front of the player's eyes
	static void InFront(Transform t)
	{
		t.position = GameGlobals.mainCameraTransform.position + GameGlobals.mainCameraTransform.forward * 1.2f;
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
		ShockDollLaughing doll = Effect<ShockDollLaughing>("DollLaughing");
		doll.baseRoomID = 4;
		Commands.Wait(1f);
		Animation anim = doll.transform.Find("LaughingDoll").GetComponent<Animation>();
		Assert.False(anim.IsPlaying("breath"));
		Game.Room(4);
		Assert.True(anim.IsPlaying("breath"));
	}

	[Fact]
	public void ADollOnItsAppearLevelShowsOnlyWhileItsRoomIsOutOfSight()
	{
		Game.Play(6, "chapter_07.dollLaughingEnabled=true", "chapter_07.dollLaughingMinDelay=60", "chapter_07.dollLaughingMaxDelay=60");
		ShockDollLaughing doll = Effect<ShockDollLaughing>("DollLaughing");
		GameGlobals.roomInfo.roomlist_04 = new[] { 4, 1 };
		doll.baseRoomID = 4;
		Game.Room(1);
		doll.delay = 0f;
		Commands.Wait(1f);
		Assert.False(doll.transform.Find("LaughingDoll").gameObject.activeSelf);
		Game.Room(5);
		Assert.True(doll.transform.Find("LaughingDoll").gameObject.activeSelf);
	}

	[Fact]
	public void MonkeyLaughsInItsRoomAndWaitsAgainOutsideIt()
	{
		Game.Play(6, "chapter_07.dollMonkeyEnabled=true", "chapter_07.dollMonkeyLevel=CreepLevel02", "chapter_07.dollMonkeyMinDelay=0.5", "chapter_07.dollMonkeyMaxDelay=0.5");
		ShockDollMonkey monkey = Effect<ShockDollMonkey>("DollMonkey");
		monkey.baseRoomID = 4;
		monkey.delay = 0f;
		Commands.Wait(Commands.FrameStep);
		Assert.False(Game.Printed("[sound] monkeyLaugh"));
		Assert.InRange(monkey.delay, 2.9f, 7f);
		monkey.delay = 0f;
		Game.Room(4);
		Assert.True(Game.Printed("[sound] monkeyLaugh"));
		Assert.True(monkey.transform.Find("Monkey").GetComponent<Animation>().IsPlaying("breath"));
	}

	[Fact]
	public void DoorbellRingsWhenThePlayerEntersARoomAndFlashesInTheHall()
	{
		Game.Play(6, "chapter_07.effectDoorbellEnabled=true", "chapter_07.doorbellMinDelay=0.5", "chapter_07.doorbellMaxDelay=0.5");
		Game.Room(5);
		Commands.Wait(1f);
		Assert.False(Game.Printed("[sound] doorbellSingle"));
		Game.Room(4);
		Assert.True(Game.Printed("[sound] doorbellSingle"));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.Equal(0, Effect<ShockDoorbell>("EffectDoorbell").mode);
	}

	[Fact]
	public void ADoorCreaksOpenABitWhenThePlayerComesNearIt()
	{
		Game.Play(6, "chapter_07.effectDoorsEnabled=true", "chapter_07.doorsMinDelay=0.5", "chapter_07.doorsMaxDelay=0.5");
		ObjectDoor door = GameObject.Find("ShockEffects/EffectDoors/doors/door").GetComponent<ObjectDoor>();
		Commands.Wait(1f);
		Assert.Equal(0, door.doorMode);
		Commands.Run("go EffectDoors/doors/door");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] doorSlowOpen"), 1f));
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
	public void TheKilledDogDiesOnlyWhileThePlayerIsInTheKitchen()
	{
		Game.Play(6, "chapter_07.shockSmallDogMinTime=100", "chapter_07.shockSmallDogMaxTime=100");
		ShockSmallDog dog = Effect<ShockSmallDog>("EffectSmallDog");
		Game.Room(0);
		dog.killDelay = 0f;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] smallDogAgressive"), 1f));
		Commands.Wait(3f);
		Assert.Equal(2, dog.mode);
		Game.Room(2);
		Assert.True(Game.WaitFor(() => dog.mode == 5, 3f));
	}

	[Fact]
	public void TheBedroomMirrorFallsWhenSeenAndTiltedBackShowsTheClown()
	{
		Game.Play(6, "chapter_07.effectSpiegelSchlafzimmerEnabled=true", "chapter_07.spiegelSchlafzimmerClownEnabled=true", "chapter_07.spiegelSchlafzimmerMinDelay=0.2", "chapter_07.spiegelSchlafzimmerMaxDelay=0.2");
		ShockSpiegelSchlafzimmer mirror = Effect<ShockSpiegelSchlafzimmer>("EffectSpiegelSchlafzimmer");
		mirror.roomID = 15;
		InFront(mirror.spiegel);
		Commands.Wait(1f);
		Assert.Equal(0, mirror.mode);
		Game.Room(15);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] mirrorDown"), 5f));
		Assert.True(Game.WaitFor(() => mirror.mode == 4, 2f));
		Game.Use("spiegel");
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
		Game.Play(10, "chapter_11.effectEiswagenEnabled=true");
		ShockEiswagen van = Effect<ShockEiswagen>("EffectEiswagen");
		// the van draws its first delay in its own Awake, before the chapter sets its delays
		van.delay = 0f;
		Game.Room(1);
		Assert.True(Game.WaitFor(() => van.mode == 2, 2f));
		Assert.True(van.transform.Find("Eiswagen").gameObject.activeSelf);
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
		Game.Play(6, "chapter_07.effectDollsExtremeEnabled=true", "chapter_07.dollsExtremeMinDelay=100", "chapter_07.dollsExtremeMaxDelay=100");
		ShockDollsExtreme dolls = Effect<ShockDollsExtreme>("EffectDollsExtreme");
		GameObject monkey = dolls.transform.Find("Monkey").gameObject;
		dolls.roomID = 4;
		GameGlobals.roomInfo.roomlist_04 = new[] { 4 };
		Game.Room(4);
		dolls.delay = 0f;
		Commands.Wait(0.5f);
		Assert.False(monkey.activeSelf);
		Game.Room(1);
		Assert.True(monkey.activeSelf);
		Assert.True(dolls.objectToRemove == null);
		Game.Room(4);
		Assert.True(dolls.door.doorTempLocked);
		Assert.True(Game.Printed("[sound] doorGetLocked"));
		// every doll's place just below the player's eyes, looked at
		Vector3 place = GameGlobals.player.transform.position + GameGlobals.player.transform.forward * 0.6f + Vector3.up;
		foreach (Renderer r in new[] { dolls.refPos1, dolls.refPos2, dolls.refPos3, dolls.refPos4, dolls.refPos5 })
			r.transform.position = place;
		Commands.Run("look EffectDollsExtreme/refPos1");
		foreach (string doll in new[] { "BoyDoll", "BabyDoll", "HalloweenDoll", "LaughingDoll", "DemonicDoll" })
		{
			dolls.delay = 0f;
			Commands.Wait(Commands.FrameStep);
			Assert.True(dolls.transform.Find(doll).gameObject.activeSelf);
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
	public void TheTricycleRollsUnseenInTheGarageThenRacesAtThePlayerInTheKitchen()
	{
		Game.Play(6, "chapter_07.dreiradMinDelay=100", "chapter_07.dreiradMaxDelay=100");
		ShockDreirad dreirad = Effect<ShockDreirad>("EffectDreirad");
		GameObject trike = dreirad.transform.Find("dreiradPos1").gameObject;
		Game.Room(9);
		dreirad.delay = 0f;
		Commands.Wait(0.5f);
		Assert.False(trike.activeSelf);
		Game.Room(1);
		Assert.True(trike.activeSelf);
		Assert.False(dreirad.dreiradBase.activeSelf);
		// the player in the garage with the tricycle behind them
		GameGlobals.player.transform.position = dreirad.transform.position + new Vector3(0f, 0f, 25f);
		Game.Room(9);
		Assert.True(Game.Printed("[sound] dreiradPos1"));
		Assert.True(Game.WaitFor(() => dreirad.mode == 4, 9f));
		Assert.True(trike.transform.localPosition.z >= 20.2f);
		GameGlobals.player.transform.position = dreirad.transform.Find("refPos1").position;
		Commands.Wait(Commands.FrameStep);
		Assert.False(trike.activeSelf);
		Game.Room(4);
		GameGlobals.player.transform.position = dreirad.transform.Find("refPos2").position;
		InFront(dreirad.garagentuere.transform);
		Commands.Wait(Commands.FrameStep);
		Assert.True(GameGlobals.playerCantMove);
		Assert.True(Game.Printed("[sound] shock_riser_1s_01"));
		Assert.True(Game.WaitFor(() => dreirad.dreiradBase.activeSelf, 2f));
		Assert.False(GameGlobals.playerCantMove);
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.notizToFind[0].activeSelf, 0.2f));
	}

	[Fact]
	public void MorseSignalsLockThePlayerInUntilAnsweredThreeTimesWithTheFlashlight()
	{
		Game.Play(6, "chapter_07.effectMorsezeichenEnabled=true", "chapter_07.morsezeichenMinDelay=100", "chapter_07.morsezeichenMaxDelay=100");
		ShockMorsezeichen morse = Effect<ShockMorsezeichen>("EffectMorsezeichen");
		InFront(morse.transform.Find("flare"));
		Game.Room(13);
		morse.delay = 0f;
		Assert.True(Game.WaitFor(() => morse.roomDoor.doorTempLocked, 1f));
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
		Game.Play(6, "chapter_07.effectNachbarEnabled=true", "chapter_07.nachbarMinDelay=100", "chapter_07.nachbarMaxDelay=100");
		ShockNachbar shock = Effect<ShockNachbar>("EffectNachbar");
		GameObject neighbour = shock.transform.Find("Nachbar").gameObject;
		Game.Room(1);
		shock.delay = 0f;
		Commands.Wait(0.5f);
		Assert.False(neighbour.activeSelf);
		Game.Room(2);
		Assert.True(neighbour.activeSelf);
		Game.Room(4);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] doorKnock"), 2f));
		// the player at the door, the neighbour in front
		GameGlobals.player.transform.position = shock.transform.position;
		InFront(neighbour.transform);
		// once a knock's own words, if the knock had any, have ended
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] ID_NEIGHBOR_02"), 3f));
		Assert.True(GameGlobals.playerDisabled);
		Assert.Equal(Localization.Get("ID_NEIGHBOR_02", true), GameGlobals.hudDisplay.questText);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] clownLaughShort"), 60f));
		Assert.True(Game.Printed("[sound] ID_WIFE_35") && Game.Printed("[sound] ID_NEIGHBOR_06"));
		Assert.True(shock.transform.Find("clown").gameObject.activeSelf);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_instant_03"), 1f));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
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
		ShockGirlInDoor shock = girl.GetComponent<ShockGirlInDoor>();
		Assert.False(girl.GetComponent<Renderer>().enabled);
		shock.roomID = 4;
		shock.delay = 0f;
		Game.Room(4);
		InFront(shock.door.transform);
		Game.Use("EffectGirlInDoor/door/griff_vorne");
		Assert.True(Game.WaitFor(() => girl.GetComponent<Renderer>().enabled, 0.6f));
		Assert.True(Game.WaitFor(() => GameGlobals.hudDisplay.showScreenFlash, 1f));
		Assert.True(Game.Printed("[sound] shock_instant_0"));
		Assert.True(GameGlobals.scareDetection.isBusy);
		Assert.True(Game.WaitFor(() => girl == null, 0.5f));
	}
}
