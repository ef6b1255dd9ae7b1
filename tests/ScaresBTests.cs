using System;
using UnityEngine;
using Xunit;

public class ScaresBTests
{
	// ShockEffects' child at that path, active or not
	static GameObject Child(string path)
	{
		return GameObject.Find("ShockEffects").transform.Find(path).gameObject;
	}

	static T Effect<T>(string path) where T : Component
	{
		return Child(path).GetComponent<T>();
	}

	// a spot on the camera's line of sight (negative: behind the player)
	static Vector3 Ahead(float metres)
	{
		return Camera.main.transform.position + Camera.main.transform.forward * metres;
	}

	static bool Waits(Func<bool> fired)
	{
		Commands.Wait(0.5f);
		return !fired();
	}

	[Fact]
	public void PsstIsWhisperedOnceTheDelayIsOverWhilePlaying()
	{
		Game.Play(0, "chapter_01.effectPsstEnabled=true", "chapter_01.psstMinDelay=0.3", "chapter_01.psstMaxDelay=0.3");
		Commands.Run("press Escape");
		Assert.True(Waits(() => Game.Printed("[sound] psst")));
		Commands.Run("press Escape");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] psst"), 2f));
	}

	[Fact]
	public void RatsRunAlongTheirWaypointsWhenThePlayerComesNear()
	{
		Game.Play(0, "RatRun.useTriggerZone=true", "RatRun.useDoorTrigger=false");
		ShockRatRun rats = GameObject.Find("RatRun").GetComponent<ShockRatRun>();
		GameGlobals.player.transform.position = rats.transform.position + new Vector3(0f, 0f, -5f);
		Assert.True(Waits(() => rats.mode != 0));
		GameGlobals.player.transform.position += new Vector3(0f, 0f, 3f);
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_subtle_0") && Game.Printed("[sound] ratSqueak"), 2f));
		Assert.True(GameGlobals.scareDetection.isBusy);
		Assert.True(Game.WaitFor(() => rats.mode == -1 && rats.transform.childCount == 0, 5f));
	}

	[Fact]
	public void RatsBehindADoorRunOutWhenThePlayerOpensIt()
	{
		Game.Play(1);
		Commands.Run("go RatRunDoor/griff_vorne");
		Assert.Equal(0, GameObject.Find("RatRun").GetComponent<ShockRatRun>().mode);
		Commands.Run("press E");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_riser_05"), 1f));
	}

	[Fact]
	public void TheRockingChairSwingsWithCreaksAndComesToRest()
	{
		Game.Play(0, "chapter_01.effectSchaukelstuhlEnabled=true", "chapter_01.schaukelstuhlMinDelay=0.2", "chapter_01.schaukelstuhlMaxDelay=0.2",
			"EffectSchaukelstuhl.maxSwings=1", "Main.useStaticValues=true", "Main.staticRoomID=0");
		ShockSchaukelstuhl chair = Effect<ShockSchaukelstuhl>("EffectSchaukelstuhl");
		Assert.True(Game.WaitFor(() => chair.schaukelstuhl.localEulerAngles.x > 5f, 4f));
		Assert.True(Game.Printed("[sound] swingForth"));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] swingBack") && chair.mode == 3, 3f));
		Assert.True(Game.WaitFor(() => chair.mode == 0, 1f));
		Assert.Equal(0f, chair.schaukelstuhl.localEulerAngles.x);
		Assert.True(chair.delay > 0.1f);
	}

	[Fact]
	public void ShoePrintsAppearInTheirRoomsAndAskForTheNote()
	{
		Game.Play(0, "chapter_01.effectSchuhspurEnabled=true", "chapter_01.schuhspurMinDelay=0.2", "chapter_01.schuhspurMaxDelay=0.2");
		GameObject shoes = Child("EffectSchuhspur/schuhe");
		Assert.True(Waits(() => shoes.activeSelf));
		Game.Room(RoomInfo.Room.BADEZIMMER);
		Commands.Wait(0.1f);
		Assert.True(shoes.activeSelf);
		Assert.True(GameGlobals.chapterDefines.createLevelEndNotizNow);
	}

	[Fact]
	public void ThePlayerIsHeldUnderPressureNearTheSpotThenReleasedWithAShock()
	{
		Game.Play(1);
		Assert.True(Waits(() => GameGlobals.playerCantMove));
		Commands.Run("go BlockPlayer");
		Assert.True(GameGlobals.playerCantMove && GameGlobals.playerUnderPressure);
		Assert.True(Game.Printed("[sound] shock_subtle_06"));
		Assert.True(Game.WaitFor(() => !GameGlobals.playerCantMove, 3f));
		Assert.True(Game.Printed("[sound] shock_instant_12"));
		Assert.False(GameGlobals.playerUnderPressure);
	}

	[Fact]
	public void ABlockTiedToARoomIgnoresThePlayerInAnother()
	{
		Game.Play(0);
		Game.Room(RoomInfo.Room.KUECHE);
		GameGlobals.player.transform.position = GameObject.Find("BlockPlayer").transform.position;
		Assert.True(Waits(() => GameGlobals.playerCantMove));
	}

	[Fact]
	public void TheBookPileAppearsUnseenAndBurstsWhenThePlayerComesNear()
	{
		Game.Play(0, "chapter_01.effectBuecherstapel=true", "chapter_01.buecherstapelMinDelay=8", "chapter_01.buecherstapelMaxDelay=8");
		GameObject pile = Child("EffectBuecherstapel/stapelExplode");
		Commands.Run("go Gitarre");
		Commands.Wait(8f);
		Assert.False(pile.activeSelf);
		Commands.Run("go Flashlight");
		Assert.True(pile.activeSelf);
		Commands.Run("go EffectBuecherstapel/stapelExplode");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_instant_09"), 1f));
		Assert.False(pile.transform.Find("buch_00").GetComponent<Rigidbody>().isKinematic);
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
	}

	[Fact]
	public void TheChapterEnablesOnlyTheBustEffectsItNames()
	{
		Game.Play(0, "chapter_01.effectBuestenAugenEnabled=true");
		ShockBuesten busts = Effect<ShockBuesten>("EffectBuesten");
		Assert.True(busts.buestenAugen[0].enabled);
		Assert.False(busts.buestenMove[0].enabled);
		Assert.False(busts.buestenRise[0].enabled);
	}

	[Fact]
	public void TheBustsEyesTurnWithAGrindWhileThePlayerIsInItsRoom()
	{
		Game.Play(0, "chapter_01.effectBuestenAugenEnabled=true");
		ShockBuestenAugen eyes = Effect<ShockBuesten>("EffectBuesten").buestenAugen[0];
		eyes.delay = 0.2f;
		Assert.True(Waits(() => eyes.mode != 1));
		Commands.Run("go buestenAugen/bueste");
		Assert.True(Game.WaitFor(() => eyes.mode == 3, 2f));
		Assert.True(Game.Printed("[sound] statueMove"));
		Assert.InRange(eyes.augeLinks.localEulerAngles.y, 14f, 15f);
	}

	[Fact]
	public void TheBustsEyesStartAtTheirTimeOfDay()
	{
		Game.Play(0, "chapter_01.effectBuestenAugenEnabled=true", "chapter_01.startTimeHours=17", "chapter_01.startTimeMinutes=10",
			"buestenAugen/bueste.useStartingTime=true", "buestenAugen/bueste.startTimeHours=16", "buestenAugen/bueste.startTimeMinutes=30");
		Assert.Equal(1, Effect<ShockBuesten>("EffectBuesten").buestenAugen[0].mode);
	}

	[Fact]
	public void TheBustTurnsLeftAndLaterRightInItsRoom()
	{
		Game.Play(0, "chapter_01.effectBuestenMoveEnabled=true");
		ShockBuestenMove bust = Effect<ShockBuesten>("EffectBuesten").buestenMove[0];
		Animation animation = bust.GetComponent<Animation>();
		bust.delay = 0.2f;
		Assert.True(Waits(() => bust.mode != 0));
		Commands.Run("go buestenMove/bueste");
		Assert.True(Game.WaitFor(() => bust.mode == 2, 3f));
		Assert.True(Game.Printed("[sound] statueMove"));
		bust.delay = 0.1f;
		Assert.True(Game.WaitFor(() => animation.IsPlaying("right"), 1f));
	}

	[Fact]
	public void TheBustRisesWhenSeenUpClose()
	{
		Game.Play(0, "chapter_01.effectBuestenRiseEnabled=true");
		ShockBuestenRise bust = Effect<ShockBuesten>("EffectBuesten").buestenRise[0];
		bust.delay = 0.1f;
		Assert.True(Game.WaitFor(() => bust.mode == 1, 1f));
		Assert.True(Waits(() => bust.mode != 1));
		Commands.Run("go buestenRise/bueste");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_instant_06"), 6f));
		Assert.True(bust.GetComponent<Animation>().IsPlaying("rise"));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
	}

	[Fact]
	public void CandlesGoOutOneByOneWhenThePlayerComesNear()
	{
		Game.Play(0);
		ShockCandleBlowOutControlled shock = GameObject.Find("CandlesBlowOut").GetComponent<ShockCandleBlowOutControlled>();
		foreach (ObjectCandleHolder candle in shock.candles)
			candle.lightStatus = ObjectCandleHolder.LightStatus.ON;
		GameGlobals.player.transform.position = shock.transform.position + new Vector3(0f, 0f, 3f);
		Assert.True(Waits(() => shock.candles[0].lightStatus == ObjectCandleHolder.LightStatus.OFF));
		GameGlobals.player.transform.position -= new Vector3(0f, 0f, 2f);
		Assert.True(Game.WaitFor(() => shock.candles[0].lightStatus == ObjectCandleHolder.LightStatus.OFF, 0.2f));
		Assert.True(Game.Printed("[sound] shockAnounceChange"));
		Assert.Equal(ObjectCandleHolder.LightStatus.ON, shock.candles[1].lightStatus);
		Assert.True(Game.WaitFor(() => shock.candles[1].lightStatus == ObjectCandleHolder.LightStatus.OFF, 1f));
	}

	[Fact]
	public void TheChickenMovesWithAHeartbeatUntilItIsStopped()
	{
		Game.Play(0, "chapter_01.effectChickenEnabled=true");
		ShockChicken chicken = Effect<ShockChicken>("EffectChicken");
		Animation animation = chicken.transform.Find("chicken").GetComponent<Animation>();
		Game.Room(RoomInfo.Room.KUECHE);
		chicken.enableChicken = true;
		Assert.True(Game.WaitFor(() => animation.isPlaying && Game.Printed("[sound] heartbeat"), 2f));
		chicken.enableChicken = false;
		Commands.Wait(Commands.FrameStep);
		Assert.False(animation.isPlaying);
	}

	// the chapter's child cry outside only, heard in the garden
	[Fact]
	public void TheChaptersChildCryCriesOutsideWithItsDelays()
	{
		Game.Play(0, "chapter_01.effectChildCryOutsideEnabled=true", "chapter_01.childCryMinTime=0.2", "chapter_01.childCryMaxTime=0.4");
		ShockChildCry cry = Effect<ShockChildCry>("EffectChildCry");
		Assert.Equal(0.2f, cry.minDelay);
		Assert.Equal(0.4f, cry.maxDelay);
		Commands.Run("go WindGust");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] childCryOutside"), 3f));
		Commands.Wait(2f);
		Assert.False(Game.Printed("[sound] childCryInside"));
	}

	// the chapter's child cry inside: in the kitchen, heard from the hall next to it, not by a player in the kitchen
	[Fact]
	public void AChildCriesInAnotherRoomButNotInThePlayers()
	{
		Game.Play(0, "chapter_01.effectChildCryInsideEnabled=true", "chapter_01.childCryMinTime=0.2", "chapter_01.childCryMaxTime=0.2");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] childCryInside"), 3f));
		Commands.Run("go Spuele");
		Game.lines.Clear();
		Commands.Wait(2f);
		Assert.False(Game.Printed("[sound] childCryInside"));
	}

	[Fact]
	public void TheClownDigsInTheBackyardWhileThePlayerIsInTheBedroom()
	{
		Game.Play(0, "chapter_01.effectClownEnabled=true", "chapter_01.clownDigging=true", "chapter_01.clownMinDelay=0.2", "chapter_01.clownMaxDelay=0.2");
		GameObject clown = Child("EffectClown/ClownDigging");
		Assert.True(Waits(() => clown.activeSelf));
		Commands.Run("go Foto");
		Assert.True(Game.WaitFor(() => clown.activeSelf && clown.GetComponent<Animation>().isPlaying && Game.Printed("[sound] clownDiggingDown"), 2f));
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] clownDiggingUp"), 2.5f));
		Commands.Run("go Flashlight");
		Assert.False(clown.activeSelf);
		Commands.Run("go Foto");
		Assert.True(clown.activeSelf);
	}

	[Fact]
	public void TheClownHornSoundsBehindThePlayer()
	{
		Game.Play(0, "chapter_01.effectClownHornEnabled=true", "chapter_01.clownHornMinDelay=0.2", "chapter_01.clownHornMaxDelay=0.2");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] clownHorn"), 1f));
	}

	[Fact]
	public void TheClownFlashesInTheMirrorOnlyWhenItIsSeenUpClose()
	{
		Game.Play(0, "chapter_01.effectClownInMirrorEnabled=true", "chapter_01.clownInMirrorMinDelay=0.2", "chapter_01.clownInMirrorMaxDelay=0.2");
		Commands.Run("go Gummiente");
		Commands.Wait(5f);
		Assert.False(Game.Printed("[sound] shock_instant_0"));
		Commands.Run("go EffectClownInMirror/mirror/spiegel");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] shock_instant_0"), 0.5f));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
	}

	[Fact]
	public void FliesComeGroupByGroupEachInItsRoomWhileThePlayerIsElsewhereThenTheNote()
	{
		Game.Play(0, "chapter_01.effectCrittersEnabled=true", "chapter_01.crittersMinDelay=0.2", "chapter_01.crittersMaxDelay=0.2");
		ShockCritters critters = Effect<ShockCritters>("EffectCritters");
		for (int i = 0; i < 3; i++)
		{
			Assert.True(Game.WaitFor(() => critters.flyGroups[i].activeSelf, 0.5f));
			critters.delay = 0f;
		}
		// the hall's flies wait until the player leaves the hall
		Assert.True(Waits(() => critters.flyGroups[3].activeSelf));
		Commands.Run("go Wanduhr");
		Assert.True(critters.flyGroups[3].activeSelf);
		critters.delay = 0f;
		Assert.True(Game.WaitFor(() => critters.flyGroups[4].activeSelf, 0.2f));
		Assert.True(GameGlobals.chapterDefines.createLevelEndNotizNow);
		int[] rooms = { 17, 2, 6, 1, 3 };
		for (int i = 0; i < 5; i++)
			Assert.Equal(rooms[i], Game.RoomOf("EffectCritters/flyGroups/flies_0" + i));
	}

	[Fact]
	public void TheMannequinMovesWhileUnseenToTheOtherRoomAndRumblesThere()
	{
		Game.Play(0, "chapter_01.effectKleiderpuppe=true", "chapter_01.kleiderpuppeMinDelay=100", "chapter_01.kleiderpuppeMaxDelay=100");
		ShockKleiderpuppe shock = Effect<ShockKleiderpuppe>("EffectKleiderpuppe");
		GameObject seen = shock.kleiderpuppen[0];
		Assert.Equal(5, Game.RoomOf("EffectKleiderpuppe/kleiderpuppen/puppe_00"));
		shock.delay = 0f;
		Commands.Wait(0.5f);
		Assert.True(seen.activeSelf);
		Commands.Run("go Flashlight");
		shock.delay = 0f;
		Assert.True(Game.WaitFor(() => !seen.activeSelf, 0.5f));
		Assert.True(Game.Printed("[sound] rumble"));
		Assert.Equal(8, Game.RoomOf("EffectKleiderpuppe/kleiderpuppen/puppe_01"));
	}

	[Fact]
	public void BodyBagsHangTenSecondsAtTheirSpotThenTheNote()
	{
		Game.Play(0, "chapter_01.effectLeichensaeckeEnabled=true", "chapter_01.leichensaeckeMinDelay=0.2", "chapter_01.leichensaeckeMaxDelay=0.2");
		ShockLeichensaecke shock = Effect<ShockLeichensaecke>("EffectLeichensaecke");
		GameObject bags = shock.transform.Find("leichensaecke").gameObject;
		Assert.True(Waits(() => bags.activeSelf));
		Commands.Run("go EffectLeichensaecke");
		Assert.True(bags.activeSelf && Game.Printed("[sound] event_stinger_01"));
		Assert.True(GameGlobals.playerUnderPressure && GameGlobals.postFxFilmGrain.enabled);
		Assert.True(shock.transform.Find("blood").gameObject.activeSelf);
		Assert.InRange(shock.delay, 9f, 10f);
		shock.delay = 0.1f;
		Assert.True(Game.WaitFor(() => !bags.activeSelf, 0.5f));
		Assert.True(Game.Printed("[sound] shock_instant_11"));
		Assert.False(GameGlobals.playerUnderPressure);
		Assert.True(GameGlobals.chapterDefines.createLevelEndNotizNow);
	}

	[Fact]
	public void BalloonsAppearBehindThePlayerInTheBedroomThenTheNoteOutsideIt()
	{
		Game.Play(0, "chapter_01.effectLuftballonsEnabled=true", "chapter_01.luftballonsMinDelay=0.2", "chapter_01.luftballonsMaxDelay=0.2");
		Transform balloons = Child("EffectLuftballons/ballons").transform;
		Assert.True(Waits(() => balloons.GetChild(0).gameObject.activeSelf));
		Commands.Run("go Foto");
		Assert.True(Game.WaitFor(() => Array.TrueForAll(new[] { 0, 1, 2, 3 }, i => balloons.GetChild(i).gameObject.activeSelf), 10f));
		Assert.Equal(RoomInfo.Room.SCHLAFZIMMER, Game.RoomOf("EffectLuftballons/ballons/ballon_00"));
		Assert.False(GameGlobals.chapterDefines.createLevelEndNotizNow);
		Assert.Equal(17, Game.RoomOf("EffectLuftballons/ballons/ballon_02"));
		Assert.True(GameGlobals.chapterDefines.createLevelEndNotizNow);
	}

	[Fact]
	public void TheBabyDollLaughsAtCreepLevelThreeInItsRoom()
	{
		Game.Play(0, "chapter_01.dollBabyEnabled=true", "chapter_01.dollBabyLevel=CreepLevel03", "chapter_01.dollBabyMinDelay=0.2", "chapter_01.dollBabyMaxDelay=0.2");
		Assert.True(Waits(() => Game.Printed("[sound] babyDollLaugh")));
		Commands.Run("go DollBaby");
		Assert.True(Game.Printed("[sound] babyDollLaugh"));
		Assert.True(Child("DollBaby/BabyDoll").GetComponent<Animation>().isPlaying);
	}

	[Fact]
	public void TheBoyDollCreepsAndLaughs()
	{
		Game.Play(0, "chapter_01.dollBoyEnabled=true", "chapter_01.dollBoyLevel=CreepLevel01", "chapter_01.dollBoyMinDelay=0.2", "chapter_01.dollBoyMaxDelay=0.2");
		Commands.Run("go DollBoy");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] dollBoyLaugh") && Child("DollBoy/BoyDoll").GetComponent<Animation>().IsPlaying("sittingCreep02"), 1f));
	}

	[Fact]
	public void TheDemonicDollLaughsInItsRoomAndTurnsItsHeadBack()
	{
		Game.Play(0, "chapter_01.dollDemonicEnabled=true", "chapter_01.dollDemonicLevel=CreepLevel03", "chapter_01.dollDemonicMinDelay=0.2", "chapter_01.dollDemonicMaxDelay=0.2");
		Assert.True(Waits(() => Game.Printed("[sound] demonicLaugh")));
		Commands.Run("go DollDemonic");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] demonicLaugh"), 1f));
		Assert.True(Child("DollDemonic/DemonicDoll").GetComponent<Animation>().isPlaying);

		// at creep level 2 the head turned to the right turns back
		Game.Play(0, "chapter_01.dollDemonicEnabled=true", "chapter_01.dollDemonicLevel=CreepLevel02", "chapter_01.dollDemonicMinDelay=0.2", "chapter_01.dollDemonicMaxDelay=0.2");
		ShockDollDemonic doll = Effect<ShockDollDemonic>("DollDemonic");
		Assert.True(Game.WaitFor(() => doll.mode == 23, 30f));
		Assert.True(Game.WaitFor(() => Child("DollDemonic/DemonicDoll").GetComponent<Animation>().IsPlaying("lookRightEnd"), 33f));
	}

	[Fact]
	public void TheHalloweenDollCreepsAndLaughsInItsRoom()
	{
		Game.Play(0, "chapter_01.dollHalloweenEnabled=true", "chapter_01.dollHalloweenLevel=CreepLevel03", "chapter_01.dollHalloweenMinDelay=0.2", "chapter_01.dollHalloweenMaxDelay=0.2");
		Assert.True(Waits(() => Game.Printed("[sound] halloweenLaugh2")));
		Commands.Run("go DollHalloween");
		Assert.True(Game.WaitFor(() => Game.Printed("[sound] halloweenLaugh2"), 1f));
		Assert.True(Child("DollHalloween/HalloweenDoll").GetComponent<Animation>().isPlaying);
	}
}
