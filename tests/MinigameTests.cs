// Tests of the minigames and devices in the main scene: the Atari 2600 with its cartridges and three games, the C64 with its diskettes, the Senso toy.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MinigameTests
{
	const string fragmanCartridge = "item_00_atari_cardridge_02_fragman";

	// the player steps up to the object (a metre before it, facing it) and uses it
	internal static void Use(string name)
	{
		Vector3 at = GameObject.Find(name).transform.position;
		GameGlobals.player.transform.position = new Vector3(at.x, 0f, at.z - 1f);
		Game.Use(name);
	}

	static Atari2600 Atari()
	{
		return GameGlobals.atari2600.GetComponent<Atari2600>();
	}

	// the cartridge taken, put into the console and switched on: its game shows its title
	static T SwitchOn<T>(string cartridge) where T : MonoBehaviour
	{
		Use(cartridge);
		Use("Atari2600");
		Use("Atari2600");
		Commands.Run("wait 0.5");
		return Object.FindObjectsOfType<T>()[0];
	}

	static bool Active(MonoBehaviour game, string child)
	{
		return game.transform.Find(child).gameObject.activeSelf;
	}

	// chapter 1's state saved as the chapter's savegame, then the chapter loaded from it
	static void PlayFromSave(int chapterIndex)
	{
		Game.Play(0);
		GameGlobals.chapterIndex = chapterIndex;
		Savegames.Save(chapterIndex);
		EngineHost.LoadScene(GameGlobals.LevelMainScene);
		Assert.True(Game.WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));
	}

	[Fact]
	public void CartridgeTakenIntoTheConsoleAndSwitchedOnRunsItsGameOnTheTv()
	{
		Game.Play(0);
		Use(fragmanCartridge);
		Assert.True(Game.Printed("[sound] takeCardridge"));
		Assert.Equal(InventoryController.InventoryIcon.AtariGame02Fragman, GameGlobals.inventoryController.selectedInventoryIcon);

		Use("Atari2600");
		Assert.True(Game.Printed("[sound] insertCardridge"));
		Assert.NotNull(Atari().cardridgePos.Find(fragmanCartridge + "(Clone)"));
		Assert.False(GameGlobals.itemInInventory[(int)InventoryController.InventoryIcon.AtariGame02Fragman]);

		Use("Atari2600");
		Atari2600Game02Fragman fragman = Object.FindObjectsOfType<Atari2600Game02Fragman>()[0];
		Assert.True(Active(fragman, "titleScreen"));
		Assert.Same(Atari().materialTVOn, Atari().tv.GetComponent<Renderer>().materials[0]);
		Assert.True(Game.Printed("[sound] atariOn"));
		Assert.Equal(2, GameGlobals.atari2600Cardridge);
		Assert.True(GameGlobals.atari2600Active);

		Use("Atari2600");
		Assert.False(fragman.gameObject.activeSelf);
		Assert.Same(Atari().materialTVOff, Atari().tv.GetComponent<Renderer>().materials[0]);
		Assert.True(Game.Printed("[sound] atariOff"));
		Assert.False(GameGlobals.atari2600Active);
	}

	[Fact]
	public void ConsoleWithoutACartridgeGetsTheWifesLineAndWithoutPowerStaysOff()
	{
		Game.Play(0);
		Use("Atari2600");
		Assert.True(Game.Printed("[sound] ID_WIFE_04"));
		Assert.Equal("ID_WIFE_04", GameGlobals.hudDisplay.questText);

		Use("item_C64Disk01SecondReal");
		Assert.True(Game.WaitFor(() => GameGlobals.hudDisplay.questTextSample == null, 10f));
		Game.lines.Clear();
		Use("Atari2600");
		Assert.True(Game.Printed("[sound] ID_WIFE_04"));
		Assert.Equal(0, Atari().cardridgePos.childCount);
		Assert.Equal(InventoryController.InventoryIcon.C64Disk01SecondReal, GameGlobals.inventoryController.selectedInventoryIcon);

		Use(fragmanCartridge);
		Use("Atari2600");
		GameGlobals.electricalLightEnabled = false;
		Use("Atari2600");
		Assert.Equal(0, Atari().mode);

		GameGlobals.electricalLightEnabled = true;
		Use("Atari2600");
		Assert.Equal(1, Atari().mode);
		GameGlobals.electricalLightEnabled = false;
		Commands.Run("wait 0.1");
		Assert.Equal(0, Atari().mode);
		Assert.False(GameGlobals.atari2600Active);
		Assert.Equal(2, GameGlobals.atari2600Cardridge);
	}

	[Fact]
	public void CartridgeAndDisketteStayInTheirDevicesWithTheGameOnAfterLoading()
	{
		Game.Play(0);
		SwitchOn<Atari2600Game02Fragman>(fragmanCartridge);
		Use("item_C64Disk02Triage1");
		Use("C64/floppyDrive");
		Assert.Equal(2, GameGlobals.c64Diskette);
		GameGlobals.chapterIndex = 1;
		Savegames.Save(1);

		EngineHost.LoadScene(GameGlobals.LevelMainScene);
		Assert.True(Game.WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));

		Assert.Equal(fragmanCartridge, Atari().cardridgePos.GetChild(0).name);
		Assert.True(GameObject.Find("AtariGames/Game02Fragman").activeSelf);
		Assert.Equal(1, Atari().mode);
		Assert.Equal("item_C64Disk02Triage1", GameGlobals.c64.GetComponent<C64>().diskPos.GetChild(0).name);
		Assert.Equal(C64.Diskette.C64Disk02Triage1, GameGlobals.c64.GetComponent<C64>().insertedDisk);
	}

	[Fact]
	public void NightfallShowsTheSafeKeyThatChapterTenNeedsAndLeavingTheRoomTakesTheCartridge()
	{
		PlayFromSave(9);
		GameObject note = GameGlobals.chapterDefines.notizToFind[0];
		Atari2600Game01Nightfall nightfall = SwitchOn<Atari2600Game01Nightfall>("item_00_atari_cardridge_01_nightfall");
		Commands.Run("press RightArrow");
		Assert.True(GameGlobals.atariNightfallRunning);
		Assert.True(GameGlobals.postFxRealVHS.enabled);
		Assert.True(nightfall.tresorSchluessel.activeSelf);

		Use("tresorSchluessel");
		Assert.Equal(1, GameGlobals.keysCollected);
		Assert.True(Game.WaitFor(() => note.activeSelf, 60f));
		Assert.False(GameGlobals.atariNightfallRunning);

		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(-5f, 0f, 0f);
		Commands.Run("wait 0.2");
		Assert.Equal(0, Atari().mode);
		Assert.Equal(0, Atari().cardridgePos.childCount);
		Assert.Equal(0, GameGlobals.atari2600Cardridge);
	}

	[Fact]
	public void NightfallCutByAPowerFailureGivesTheConsoleBack()
	{
		PlayFromSave(9);
		Atari2600Game01Nightfall nightfall = SwitchOn<Atari2600Game01Nightfall>("item_00_atari_cardridge_01_nightfall");
		Commands.Run("press RightArrow");
		Assert.True(GameGlobals.atariNightfallRunning);

		GameGlobals.electricalLightEnabled = false;
		Commands.Run("wait 0.1");
		Assert.False(nightfall.gameObject.activeSelf);
		Assert.False(GameGlobals.atariNightfallRunning || GameGlobals.atariGameIsPlaying || GameGlobals.postFxRealVHS.enabled);
		Assert.True(GameGlobals.atari2600.GetComponent<BoxCollider>().enabled);
		Assert.True(Atari().cardridgePos.GetComponentInChildren<BoxCollider>().enabled);
		Assert.False(nightfall.tresorSchluessel.activeSelf);
	}

	[Fact]
	public void FragmanStartsOnACursorKeyEatsCookiesAndPauseLeavesToTheTitle()
	{
		Game.Play(0);
		Atari2600Game02Fragman fragman = SwitchOn<Atari2600Game02Fragman>(fragmanCartridge);
		Commands.Run("press RightArrow");
		Assert.False(Active(fragman, "titleScreen"));
		Assert.True(GameGlobals.atariGameIsPlaying);
		Assert.True(GameGlobals.playerDisabled);

		Commands.Run("hold RightArrow 2.5");
		Assert.Equal(8, fragman.score);
		Assert.True(Game.Printed("[sound] atariItem02"));
		Assert.True(Active(fragman, "score/stelle1_8"));

		Commands.Run("press Escape");
		Assert.True(Active(fragman, "titleScreen"));
		Assert.False(GameGlobals.atariGameIsPlaying);
		Assert.Equal(GameGlobals.MainGameState.MAIN, GameGlobals.mainGameState);
	}

	// a maze of walls with free rectangles (x, y, width, height in pixels, y downwards)
	static Texture2D Maze(params int[] rects)
	{
		Texture2D map = new Texture2D(168, 128);
		for (int x = 0; x < 168; x++)
			for (int y = 0; y < 128; y++)
				map.SetPixel(x, y, new Color(0f, 0f, 0f, 1f));
		for (int r = 0; r < rects.Length; r += 4)
			for (int x = rects[r]; x < rects[r] + rects[r + 2]; x++)
				for (int y = rects[r + 1]; y < rects[r + 1] + rects[r + 3]; y++)
					map.SetPixel(x, y, new Color(0f, 0f, 0f, 0f));
		return map;
	}

	[Fact]
	public void FragmanLosesALifeToAGhostAndAtGameOverAKeyLeavesToTheTitleWithTheScoresAchievement()
	{
		Game.Play(0);
		Atari2600Game02Fragman fragman = SwitchOn<Atari2600Game02Fragman>(fragmanCartridge);
		// one shaft from the player's start down through the ghosts' base
		fragman.levelMap = Maze(76, 22, 8, 36);
		Commands.Run("press DownArrow");
		EngineHost.Hold(KeyCode.DownArrow);
		Assert.True(Game.WaitFor(() => fragman.lifes == 1, 20f));
		Assert.True(Game.Printed("[sound] atariPlayerKill01"));
		Assert.False(Active(fragman, "life3"));
		Assert.True(Active(fragman, "life2"));

		Assert.True(Game.WaitFor(() => fragman.mode == 1, 40f));
		EngineHost.Release(KeyCode.DownArrow);
		Assert.True(Active(fragman, "gameOver"));
		Assert.True(Game.Printed("[sound] atariGameOver01"));

		fragman.score = 10000;
		Commands.Run("press UpArrow");
		Assert.True(Game.Printed("[achievement] ACH_0005_FRAGMAN2"));
		Assert.False(Game.Printed("[achievement] ACH_0004_FRAGMAN1"));
		Assert.True(Active(fragman, "titleScreen"));
		Assert.False(GameGlobals.playerDisabled);
	}

	[Fact]
	public void FragmansGhostsTurnTowardsTheFreeSide()
	{
		Game.Play(0);
		Atari2600Game02Fragman fragman = SwitchOn<Atari2600Game02Fragman>(fragmanCartridge);
		// a shaft below the base one pixel wider than a ghost: free on the left at x 76, on the right at x 75
		fragman.levelMap = Maze(75, 42, 9, 48);
		Commands.Run("press RightArrow");
		Transform[] ghosts = new Transform[4];
		float[] x = new float[4];
		for (int i = 0; i < 4; i++)
			ghosts[i] = fragman.transform.Find("ghost" + (i + 1));
		int sideways = 0;
		// 3 s in the base, then 400 steps of 0.05 s
		for (int frame = 0; frame < 460; frame++)
		{
			EngineHost.Frame(0.05f);
			for (int i = 0; i < 4; i++)
			{
				if (frame > 0 && ghosts[i].localPosition.x != x[i])
					sideways++;
				x[i] = ghosts[i].localPosition.x;
			}
		}
		// turning to the free side, 4 ghosts step sideways about 108 times (99.9 % above 78); turning to the wall first and
		// then at random, about 46 times (99.9 % below 74)
		Assert.True(sideways > 76, "sideways steps: " + sideways);
	}

	[Fact]
	public void PheenyxShootsBirdsForScoreAndPauseLeavesToTheTitle()
	{
		Game.Play(0);
		Atari2600Game03Pheenyx pheenyx = SwitchOn<Atari2600Game03Pheenyx>("item_00_atari_cardridge_03_pheenyx");
		Commands.Run("press UpArrow");
		Assert.False(Active(pheenyx, "titleScreen"));
		Assert.True(GameGlobals.atariGameIsPlaying);

		Assert.True(Game.WaitFor(() =>
		{
			EngineHost.Press(KeyCode.Space);
			return pheenyx.score > 0;
		}, 10f));
		Assert.Equal(20, pheenyx.score);
		Assert.True(Game.Printed("[sound] atariPlayerKill01"));

		Commands.Run("press Escape");
		Assert.True(Active(pheenyx, "titleScreen"));
		Assert.False(GameGlobals.atariGameIsPlaying);
	}

	[Fact]
	public void PheenyxFiresWhileMovingRight()
	{
		Game.Play(0);
		Atari2600Game03Pheenyx pheenyx = SwitchOn<Atari2600Game03Pheenyx>("item_00_atari_cardridge_03_pheenyx");
		Commands.Run("press UpArrow");
		EngineHost.Hold(KeyCode.RightArrow);
		Commands.Run("wait 0.1");
		Commands.Run("press UpArrow");
		EngineHost.Release(KeyCode.RightArrow);
		Assert.NotNull(pheenyx.transform.Find("shot_player(Clone)"));
	}

	static C64 Commodore()
	{
		return GameGlobals.c64.GetComponent<C64>();
	}

	static bool MonitorOn()
	{
		return GameGlobals.c64.transform.Find("monitor").GetComponent<Renderer>().materials[2] == Commodore().monitorScreenOn;
	}

	// chapter 1 with the diskette taken and put into the C64's drive
	static void InsertDisk(string diskette)
	{
		Game.Play(0);
		Use(diskette);
		Use("C64/floppyDrive");
	}

	[Fact]
	public void DisketteInTheDrivePlaysItsDemoWithItsSoundtrackUntilStopped()
	{
		Game.Play(0);
		Use("item_C64Disk01SecondReal");
		Assert.True(Game.Printed("[sound] takeDisk"));
		Use("C64/floppyDrive");
		Assert.True(Game.Printed("[sound] c64Floppy"));
		Assert.NotNull(Commodore().diskPos.Find("item_C64Disk01SecondReal(Clone)"));
		Assert.Equal(1, GameGlobals.c64Diskette);

		Use("C64");
		Commands.Run("wait 0.1");
		Assert.True(MonitorOn());
		Assert.True(Game.Printed("[sound] c64Power"));
		Assert.True(Game.Printed("[sound] demo_C64Disk01SecondReal"));
		Assert.True(GameGlobals.c64Active);
		Assert.True(GameGlobals.disk1Played);

		Use("C64");
		Assert.False(MonitorOn());
		Assert.False(GameGlobals.c64Active);
		Assert.Equal(1, GameGlobals.c64Diskette);
	}

	[Fact]
	public void C64WithoutADisketteOrGivenACartridgeGetsTheWifesLine()
	{
		Game.Play(0);
		Use("C64");
		Assert.True(Game.Printed("[sound] ID_WIFE_02"));
		Assert.False(MonitorOn());

		Use(fragmanCartridge);
		Assert.True(Game.WaitFor(() => GameGlobals.hudDisplay.questTextSample == null, 10f));
		Game.lines.Clear();
		Use("C64/floppyDrive");
		Assert.True(Game.Printed("[sound] ID_WIFE_02"));
		Assert.Equal(0, Commodore().diskPos.childCount);
		Assert.Equal(InventoryController.InventoryIcon.AtariGame02Fragman, GameGlobals.inventoryController.selectedInventoryIcon);
	}

	[Fact]
	public void DemoNeedsPowerAndStopsAtItsEndOrWhenTheDisketteIsTakenOut()
	{
		InsertDisk("item_C64Disk03Triage2");
		GameGlobals.electricalLightEnabled = false;
		Use("C64");
		Assert.False(MonitorOn());
		Assert.Equal(0, Commodore().mode);

		GameGlobals.electricalLightEnabled = true;
		Use("C64");
		Assert.True(MonitorOn());
		Assert.True(Game.WaitFor(() => Commodore().mode == 0, 5f));
		Assert.False(MonitorOn());

		Use("C64");
		Use("C64/diskPos/item_C64Disk03Triage2(Clone)");
		Commands.Run("wait 0.1");
		Assert.False(MonitorOn());
		Assert.Equal(0, GameGlobals.c64Diskette);
		Assert.Equal(InventoryController.InventoryIcon.C64Disk03Triage2, GameGlobals.inventoryController.selectedInventoryIcon);
	}

	[Fact]
	public void PlayingTheLastOfTheDemosEarnsTheC64DemosAchievement()
	{
		InsertDisk("item_C64Disk13IndustrialRevolution");
		GameGlobals.disk1Played = GameGlobals.disk2Played = GameGlobals.disk3Played = GameGlobals.disk4Played = GameGlobals.disk5Played = true;
		GameGlobals.disk6Played = GameGlobals.disk7Played = GameGlobals.disk8Played = GameGlobals.disk9Played = GameGlobals.disk10Played = true;
		GameGlobals.disk12Played = true;
		Use("C64");
		Assert.True(Game.Printed("[achievement] ACH_0017_C64DEMOS"));
		Assert.True(GameGlobals.achievementC64Set);
	}

	static readonly string[] sensoButtons = { "button_blau", "button_gelb", "button_gruen", "button_rot" };

	// runs frames of a quarter second (the toy's steps are half and whole seconds) until the condition holds
	static bool Until(System.Func<bool> condition, float seconds)
	{
		for (float t = 0f; t < seconds && !condition(); t += 0.25f)
			EngineHost.Frame(0.25f);
		return condition();
	}

	// watches the toy light up its sequence (the buttons lit one after another) until it waits for the player
	static List<string> Watch(ShockSenso senso)
	{
		List<string> sequence = new List<string>();
		Assert.True(Until(() =>
		{
			if (senso.mode == 2 && sequence.Count == senso.signal)
				sequence.Add(System.Array.Find(sensoButtons, b => senso.senso.transform.Find(b + "/light").gameObject.activeSelf));
			return senso.mode == 3;
		}, 60f));
		return sequence;
	}

	static void Press(ShockSenso senso, string button)
	{
		Use("senso/" + button);
		Assert.True(Until(() => senso.mode != 4, 1f));
	}

	static ShockSenso Senso()
	{
		return GameObject.Find("EffectSenso").GetComponent<ShockSenso>();
	}

	[Fact]
	public void SensoPlaysLongerSequencesAndFifteenRoundsRepeatedEarnTheAchievement()
	{
		Game.Play(0);
		ShockSenso senso = Senso();
		Use("senso");
		for (int round = 1; round <= 15; round++)
		{
			List<string> sequence = Watch(senso);
			Assert.Equal(round, sequence.Count);
			foreach (string button in sequence)
				Press(senso, button);
			Assert.Equal(round < 15 ? round : 0, senso.runde);
		}
		Assert.True(Game.Printed("[achievement] ACH_0013_VISO"));
		Assert.Equal(0, senso.mode);
	}

	[Fact]
	public void SensoWrongButtonFailsTheGameAndTheBodyStopsIt()
	{
		Game.Play(0);
		ShockSenso senso = Senso();
		Use("senso");
		string shown = Watch(senso)[0];
		Press(senso, System.Array.Find(sensoButtons, b => b != shown));
		Assert.True(Until(() => senso.mode == 0, 1f));
		Assert.DoesNotContain(sensoButtons, b => senso.senso.transform.Find(b + "/light").gameObject.activeSelf);

		Use("senso");
		Assert.True(Until(() => senso.mode == 2, 2f));
		Use("senso");
		Assert.Equal(0, senso.mode);
		Assert.DoesNotContain(sensoButtons, b => senso.senso.transform.Find(b + "/light").gameObject.activeSelf);
	}

	// the chapter's values break the toy and let it move; it stands in room 13, not seen from the kitchen
	[Fact]
	public void BrokenSensoShocksThePlayerInItsRoomThenMovesOnUnseen()
	{
		Game.Play(0, "chapter_01.effectSensoStufe1Enabled=true", "chapter_01.effectSensoStufe2Enabled=true", "chapter_01.effectSensoMoveInHouseEnabled=true",
			"chapter_01.sensoMinDelay=0.2", "chapter_01.sensoMaxDelay=0.3");
		ShockSenso senso = Senso();
		Assert.Equal(10, senso.mode);
		GameGlobals.player.transform.position = senso.senso.transform.position + new Vector3(-1.5f, -1f, 0f);
		senso.inRoomDelay = 0.5f;

		Assert.True(Game.WaitFor(() => senso.mode == 11, 1f));
		Assert.True(Game.Printed("[sound] shock_riser_2s_03"));
		Assert.True(GameGlobals.hudDisplay.showScreenFlash);
		Assert.True(Game.WaitFor(() => senso.mode == 10, 5f));
		Assert.True(Game.Printed("superbroken"));
		Assert.True(Game.Printed("[sound] senso_fail_superbroken"));

		GameGlobals.player.transform.position = Scenes.houseOffset + new Vector3(-3f, 0f, 0f);
		Assert.True(Game.WaitFor(() => senso.sensoPos != 0, 1f));
	}
}
