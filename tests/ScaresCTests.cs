// Tests of the house's scares (dolls, doorbell, doors, tricycle, shadows, dog, mirror, swarms, furniture, Morse, neighbour,
// ice-cream van, erotic scare, footstep follower, girl in the door) as the chapter that enables them sets them up.
using System;
using UnityEngine;
using Xunit;

public class ScaresCTests
{
	// the main scene at a chapter whose inspector values configure sets (before the chapter's Awake), faded in and playable
	internal static void Play(int chapterIndex, Action<ChapterDefines> configure)
	{
		Game.Start(GameGlobals.LevelMainMenu);
		EngineHost.RegisterScene(GameGlobals.LevelMainScene, () =>
		{
			Scenes.BuildMainScene();
			configure(GameObject.Find("ChapterController").transform.Find("chapter_" + (chapterIndex + 1).ToString("00")).GetComponent<ChapterDefines>());
		});
		GameGlobals.chapterIndex = chapterIndex;
		EngineHost.LoadScene(GameGlobals.LevelMainScene);
		Assert.True(Game.WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));
	}

	// the player's room as RoomInfo reports it
	internal static void Room(int roomID)
	{
		GameGlobals.roomInfo.useStaticValues = true;
		GameGlobals.roomInfo.staticRoomID = roomID;
		Commands.Wait(Commands.FrameStep);
	}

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
		Play(6, c => c.dollJackInTheBoxEnabled = true);
		Transform box = GameObject.Find("ShockEffects/DollJackInTheBox/JackInTheBoxDoll").transform;
		InFront(box);
		Room(16);
		Game.Use("M_Box");
		Assert.True(Game.Printed("[sound] jackMusic"));
		Assert.True(box.GetComponent<Animation>().IsPlaying("handle"));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] jackScare"), 5f));
		Assert.True(box.GetComponent<Animation>().IsPlaying("jumpOut"));
	}

	[Fact]
	public void JackInTheBoxOnFirstAppearanceComesOnlyAfterItsDelayAndOutsideTheNursery()
	{
		Play(6, c => { c.dollJackInTheBoxEnabled = true; c.jackFirstAppearance = true; });
		ShockDollJackInTheBox jack = Effect<ShockDollJackInTheBox>("DollJackInTheBox");
		GameObject box = jack.transform.Find("JackInTheBoxDoll").gameObject;
		Assert.False(box.activeSelf);
		jack.jackDelay = 0f;
		Room(16);
		Commands.Wait(0.5f);
		Assert.False(box.activeSelf);
		Room(1);
		Assert.True(box.activeSelf);
		Assert.Equal(2, jack.mode);
	}

	[Fact]
	public void LaughingDollBreathesWhenThePlayerIsInItsRoom()
	{
		Play(6, c => { c.dollLaughingEnabled = true; c.dollLaughingLevel = ShockDollLaughing.DollLevel.CreepLevel01; c.dollLaughingMinDelay = c.dollLaughingMaxDelay = 0.5f; });
		ShockDollLaughing doll = Effect<ShockDollLaughing>("DollLaughing");
		doll.baseRoomID = 4;
		Commands.Wait(1f);
		Animation anim = doll.transform.Find("LaughingDoll").GetComponent<Animation>();
		Assert.False(anim.IsPlaying("breath"));
		Room(4);
		Assert.True(anim.IsPlaying("breath"));
	}

	[Fact]
	public void ADollOnItsAppearLevelShowsOnlyWhileItsRoomIsOutOfSight()
	{
		Play(6, c => { c.dollLaughingEnabled = true; c.dollLaughingMinDelay = c.dollLaughingMaxDelay = 60f; });
		ShockDollLaughing doll = Effect<ShockDollLaughing>("DollLaughing");
		GameGlobals.roomInfo.roomlist_04 = new[] { 4, 1 };
		doll.baseRoomID = 4;
		Room(1);
		doll.delay = 0f;
		Commands.Wait(1f);
		Assert.False(doll.transform.Find("LaughingDoll").gameObject.activeSelf);
		Room(5);
		Assert.True(doll.transform.Find("LaughingDoll").gameObject.activeSelf);
	}

	[Fact]
	public void MonkeyLaughsInItsRoomAndWaitsAgainOutsideIt()
	{
		Play(6, c => { c.dollMonkeyEnabled = true; c.dollMonkeyLevel = ShockDollMonkey.DollLevel.CreepLevel02; c.dollMonkeyMinDelay = c.dollMonkeyMaxDelay = 0.5f; });
		ShockDollMonkey monkey = Effect<ShockDollMonkey>("DollMonkey");
		monkey.baseRoomID = 4;
		monkey.delay = 0f;
		Commands.Wait(Commands.FrameStep);
		Assert.False(Game.Printed("[sound] monkeyLaugh"));
		Assert.InRange(monkey.delay, 2.9f, 7f);
		monkey.delay = 0f;
		Room(4);
		Assert.True(Game.Printed("[sound] monkeyLaugh"));
		Assert.True(monkey.transform.Find("Monkey").GetComponent<Animation>().IsPlaying("breath"));
	}

	[Fact]
	public void DoorbellRingsWhenThePlayerEntersARoomAndFlashesInTheHall()
	{
		Play(6, c => { c.effectDoorbellEnabled = true; c.doorbellMinDelay = c.doorbellMaxDelay = 0.5f; });
		Room(5);
		Commands.Wait(1f);
		Assert.False(Game.Printed("[sound] doorbellSingle"));
		Room(4);
		Assert.True(Game.Printed("[sound] doorbellSingle"));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.Equal(0, Effect<ShockDoorbell>("EffectDoorbell").mode);
	}

	[Fact]
	public void ADoorCreaksOpenABitWhenThePlayerComesNearIt()
	{
		Play(6, c => { c.effectDoorsEnabled = true; c.doorsMinDelay = c.doorsMaxDelay = 0.5f; });
		ObjectDoor door = GameObject.Find("ShockEffects/EffectDoors/doors/door").GetComponent<ObjectDoor>();
		door.scareOpenDoorABitTriggerPos = new GameObject("trigger").transform;
		door.scareOpenDoorABitTriggerPos.position = GameGlobals.player.transform.position + new Vector3(0f, 0f, 4f);
		Commands.Wait(1f);
		Assert.Equal(0, door.doorMode);
		GameGlobals.player.transform.position += new Vector3(0f, 0f, 3f);
		Assert.True(Game.WaitFor(() => door.doorMode == 7, 1f));
		Assert.True(door.interactionDisabled);
	}

	[Fact]
	public void ShadowsPlayWhenTheChapterEnablesThemAndGoOtherwise()
	{
		Play(6, c =>
		{
			c.effectShadowsEnabled = true;
			GameObject.Find("ShockEffects/EffectShadows/shadowAnims/shadow").GetComponent<Animation>()[""].speed = 0.01f;
		});
		GameObject shadows = GameObject.Find("ShockEffects/EffectShadows");
		Assert.True(shadows.transform.Find("shadowAnims/shadow").GetComponent<Animation>().isPlaying);
		Assert.Null(shadows.GetComponent<ShockShadows>());

		Play(6, c => { });
		Assert.Null(GameObject.Find("ShockEffects/EffectShadows"));
	}

	[Fact]
	public void AShadowFadesInWithDistanceAndVanishesUnderTheFlashlight()
	{
		Game.Play(0);
		GameObject ghost = Game.Place("ghost", GameGlobals.player.transform.position + new Vector3(0f, 0f, 6f));
		Renderer renderer = ghost.AddComponent<Renderer>();
		ShockShadowDisappear shadow = ghost.AddComponent<ShockShadowDisappear>();
		shadow.reactToFlashlight = true;
		ghost.SetActive(true);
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
		GameObject ghost = Game.Place("ghost", GameGlobals.player.transform.position + new Vector3(0f, 0f, 3f), "shadow/particles", "triggerPos");
		Renderer renderer = ghost.transform.Find("shadow").gameObject.AddComponent<Renderer>();
		ghost.AddComponent<ShockShadowExplode>();
		ghost.SetActive(true);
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
		Play(6, c => { c.shockSmallDogKillEnabled = false; c.shockSmallDogMinTime = c.shockSmallDogMaxTime = 0.5f; });
		Room(0);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] smallDog"), 2f));
		Assert.Null(GameObject.Find("ShockEffects/EffectSmallDog/clown"));
	}

	[Fact]
	public void TheKilledDogDiesOnlyWhileThePlayerIsInTheKitchen()
	{
		Play(6, c => { c.shockSmallDogMinTime = c.shockSmallDogMaxTime = 100f; });
		ShockSmallDog dog = Effect<ShockSmallDog>("EffectSmallDog");
		Room(0);
		dog.killDelay = 0f;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] smallDogAgressive"), 1f));
		Commands.Wait(3f);
		Assert.Equal(2, dog.mode);
		Room(2);
		Assert.True(Game.WaitFor(() => dog.mode == 5, 3f));
	}

	[Fact]
	public void TheBedroomMirrorFallsWhenSeenAndTiltedBackShowsTheClown()
	{
		Play(6, c => { c.effectSpiegelSchlafzimmerEnabled = true; c.spiegelSchlafzimmerClownEnabled = true; c.spiegelSchlafzimmerMinDelay = c.spiegelSchlafzimmerMaxDelay = 0.2f; });
		ShockSpiegelSchlafzimmer mirror = Effect<ShockSpiegelSchlafzimmer>("EffectSpiegelSchlafzimmer");
		mirror.roomID = 15;
		InFront(mirror.spiegel);
		Commands.Wait(1f);
		Assert.Equal(0, mirror.mode);
		Room(15);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] mirrorDown"), 5f));
		Assert.True(Game.WaitFor(() => mirror.mode == 4, 2f));
		Game.Use("spiegel");
		Assert.True(Game.Printed("[sound] mirrorUp"));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_instant_01"), 2f));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
	}

	// a swarm of two animals running over two waypoint pairs, its trigger 1 m ahead of the player
	static GameObject Swarm(string group)
	{
		Vector3 at = GameGlobals.player.transform.position;
		GameObject swarm = Game.Place("swarm", at, group + "/a", group + "/b", "triggerPos", "wayposList/waypoint_00_left", "wayposList/waypoint_00_right",
			"wayposList/waypoint_01_left", "wayposList/waypoint_01_right");
		swarm.transform.Find("triggerPos").position = at + new Vector3(0f, 0f, 3f);
		swarm.transform.Find("wayposList/waypoint_00_left").position = at + new Vector3(-1f, 0f, 6f);
		swarm.transform.Find("wayposList/waypoint_00_right").position = at + new Vector3(1f, 0f, 6f);
		swarm.transform.Find("wayposList/waypoint_01_left").position = at + new Vector3(-1f, 0f, 12f);
		swarm.transform.Find("wayposList/waypoint_01_right").position = at + new Vector3(1f, 0f, 12f);
		foreach (Transform animal in swarm.transform.Find(group))
			animal.gameObject.AddComponent<Animation>();
		return swarm;
	}

	[Fact]
	public void RatsRunAlongTheirWaypointsWhenThePlayerComesNear()
	{
		Game.Play(0);
		GameObject swarm = Swarm("rats");
		ShockMassiveRatRun run = swarm.AddComponent<ShockMassiveRatRun>();
		swarm.SetActive(true);
		Commands.Wait(0.5f);
		Assert.False(swarm.transform.Find("rats/a").gameObject.activeSelf);
		GameGlobals.player.transform.position += new Vector3(0f, 0f, 2f);
		Commands.Wait(Commands.FrameStep);
		Assert.True(Game.Printed("[sound] shock_subtle_01"));
		Assert.True(swarm.transform.Find("rats/a").gameObject.activeSelf);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_riser_500ms_05"), 2f));
		Assert.True(Game.WaitFor(() => run.mode == -1, 5f));
		Assert.False(swarm.transform.Find("rats/a").gameObject.activeSelf);
		Assert.True(Game.Printed("[sound] ratSqueak"));
	}

	[Fact]
	public void SpidersRunAlongTheirWaypointsWhenThePlayerComesNear()
	{
		Game.Play(0);
		GameObject swarm = Swarm("spiders");
		ShockMassiveSpiderRun run = swarm.AddComponent<ShockMassiveSpiderRun>();
		swarm.SetActive(true);
		GameGlobals.player.transform.position += new Vector3(0f, 0f, 2f);
		Commands.Wait(Commands.FrameStep);
		Assert.True(swarm.transform.Find("spiders/b").gameObject.activeSelf);
		Assert.True(Game.WaitFor(() => GameGlobals.hudDisplay.screenFlashValue == run.flashScreenValue, 2f));
		Assert.True(Game.WaitFor(() => run.mode == -1, 5f));
		Assert.False(swarm.transform.Find("spiders/b").gameObject.activeSelf);
	}

	[Fact]
	public void StackedFurnitureAppearsOutsideTheHallAndAsksForTheNote()
	{
		Play(6, c => { c.effectMoebelStapelEnabled = true; c.moebelStapelMinDelay = c.moebelStapelMaxDelay = 0.5f; });
		ShockMoebelStapel stapel = Effect<ShockMoebelStapel>("EffectMoebelStapel");
		GameObject chair = new GameObject("chair");
		stapel.objectsToDeactivate = new[] { chair };
		Commands.Wait(1f);
		Assert.False(stapel.transform.Find("furniture").gameObject.activeSelf);
		Room(5);
		Assert.True(stapel.transform.Find("furniture").gameObject.activeSelf);
		Assert.False(chair.activeSelf);
		Assert.True(Game.Printed("[sound] rumble"));
		Assert.True(Game.WaitFor(() => GameGlobals.chapterDefines.notizToFind[0].activeSelf, 0.2f));
	}

	[Fact]
	public void EroticScareShowsOnceAfterItsDelayButNotDuringAnAtariGame()
	{
		Play(6, c => { c.effectEroticScare = true; c.eroticScareMinDelay = c.eroticScareMaxDelay = 0.5f; });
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
		Play(10, c => c.effectEiswagenEnabled = true);
		ShockEiswagen van = Effect<ShockEiswagen>("EffectEiswagen");
		// the van draws its first delay in its own Awake, before the chapter sets its delays
		van.delay = 0f;
		Room(1);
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
		Play(6, c => { c.effectFurnitureXChangeEnabled = true; c.furnitureXChangeMinDelay = c.furnitureXChangeMaxDelay = 0.3f; });
		ShockFurnitureXChange xchange = Effect<ShockFurnitureXChange>("EffectFurnitureXChange");
		Assert.True(xchange.groupVar1[0].activeSelf);
		Room(RoomInfo.Room.KUECHE);
		Commands.Wait(1f);
		Assert.True(xchange.groupVar1[0].activeSelf);
		Room(1);
		Assert.False(xchange.groupVar1[0].activeSelf);
		Assert.True(xchange.groupVar2[0].activeSelf);
		Assert.False(GameGlobals.furnitureGroup1Active[0]);
		Assert.True(Game.Printed("[sound] rumble"));
	}

	[Fact]
	public void FootstepsFollowThePlayerOverTheGroundTheyWalkedAndBreatheWhenTheFlashlightIsOn()
	{
		Play(6, c =>
		{
			c.footstepFollowerMinTime = c.footstepFollowerMaxTime = 0.2f;
			RoomInfo roomInfo = GameObject.Find("Main").GetComponent<RoomInfo>();
			roomInfo.useStaticValues = true;
			roomInfo.staticGroundtyp = RoomInfo.GROUNDTYPE.WOOD;
		});
		GameGlobals.flashlightActive = true;
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] ghostBreath"), 25f));
		Assert.Equal(10, Count("[sound] footstepWoodFast"));
	}
}
