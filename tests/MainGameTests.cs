// Tests of the main game's jobs as the main scene builds them (chapter 1): fade in, walk, look, footsteps, flashlight, thirst and health, inventory, pickups, pause menu, and the HUD.
using UnityEngine;
using Xunit;

public class MainGameTests
{
	// chapter 1 loaded, faded in and playable
	static void StartChapter1()
	{
		Game.Start(GameGlobals.LevelMainScene, 0);
		Assert.True(Game.WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));
	}

	static GameObject Hud(string path)
	{
		return GameGlobals.uiRoot.transform.Find(path).gameObject;
	}

	[Fact]
	public void FadesInFromTheLoadingScreenToTheChapterStartAndChapter1sIntroduction()
	{
		Game.Start(GameGlobals.LevelMainScene, 0);
		Assert.True(Hud("LoadingScreen").activeSelf);
		Assert.False(GameGlobals.player.activeSelf);

		Assert.True(Game.WaitFor(() => GameGlobals.mainGameState == GameGlobals.MainGameState.MAIN, 5f));
		Commands.Wait(Commands.FrameStep);
		Assert.False(Hud("LoadingScreen").activeSelf);
		Assert.True(GameGlobals.player.activeSelf);

		string[] intro = GameGlobals.chapterController.introductionTexts;
		Assert.True(Game.WaitFor(() => GameGlobals.chapterController.chapterInitDone, 30f + 6f * intro.Length));
		Assert.True(Game.Printed("[sound] init_01"));
		int shown = Game.lines.IndexOf("[text] ID_GAMETIME_01");
		Assert.True(shown >= 0);
		foreach (string text in intro)
		{
			int next = Game.lines.IndexOf("[text] " + text);
			Assert.True(next > shown, text);
			shown = next;
		}
	}

	[Fact]
	public void HoldingWWalksAndLeftShiftRuns()
	{
		StartChapter1();
		Commands.Wait(2f);
		Transform player = GameGlobals.player.transform;

		float z = player.position.z;
		Commands.Run("hold W 1");
		float walked = player.position.z - z;
		Assert.InRange(walked, 1.5f, 2.1f);
		Animation sarah = player.Find("sarah").GetComponent<Animation>();
		Assert.True(sarah.IsPlaying("walk_inplace"));

		z = player.position.z;
		Commands.Run("hold LeftShift W 1");
		Assert.True(GameGlobals.playerRunning);
		Assert.True(player.position.z - z > 2f * walked);
		Assert.True(sarah.IsPlaying("run_inplace"));
		Assert.True(Game.Printed("[sound] footstepWoodFast"));

		// standing, she talks while the player talks
		Commands.Wait(0.5f);
		GameGlobals.playerTalking = true;
		Commands.Wait(Commands.FrameStep);
		Assert.True(sarah.IsPlaying("talk"));
	}

	[Fact]
	public void AMistypedCommandPrintsOneLineAndTheNextCommandRuns()
	{
		StartChapter1();
		string[] mistakes = { "wait abc", "hold W abc", "hold W", "press Foo", "hold Foo 1", "wait", "press", "click", "look", "go" };
		string[] answers = { "not a number: abc", "not a number: abc", "not a number: W", "not a key: Foo", "not a key: Foo", "not a number: ", "not a key: ", "nothing to click: ", "nothing to look at: ", "nothing to go to: " };
		for (int i = 0; i < mistakes.Length; i++)
		{
			int printed = Game.lines.Count;
			Assert.True(Commands.Run(mistakes[i]));
			Assert.Equal(answers[i], Game.lines[printed]);
		}
		Transform player = GameGlobals.player.transform;
		float z = player.position.z;
		Commands.Wait(0.5f);
		Assert.False(Input.GetKey(KeyCode.W));
		Assert.Equal(z, player.position.z);
		Commands.Run("hold W 1");
		Assert.True(player.position.z > z + 1f);
	}

	[Fact]
	public void LookingTurnsThePlayerAndTiltsTheCamera()
	{
		StartChapter1();
		Transform camera = GameGlobals.mainCameraTransform;
		Vector3 battery = GameObject.Find("Battery").transform.position;

		Commands.Run("look Battery");

		Assert.True(Vector3.Angle(camera.forward, battery - camera.position) < 1f);
		Assert.InRange(GameGlobals.player.transform.eulerAngles.y, 60f, 66f);
		Assert.Equal(0f, GameGlobals.player.transform.eulerAngles.x, 3);
	}

	[Fact]
	public void FootstepsSoundAsTheGroundUnderThePlayer()
	{
		StartChapter1();
		Commands.Wait(2f);

		Commands.Run("hold W 1");
		Assert.Equal(RoomInfo.GROUNDTYPE.WOOD, GameGlobals.roomInfo.groundType);
		Assert.True(Game.Printed("[sound] footstepWoodSlow"));

		Commands.Run("hold A 3");
		Assert.Equal(RoomInfo.Room.KUECHE, GameGlobals.roomInfo.roomID);
		Assert.Equal(RoomInfo.GROUNDTYPE.TILE, GameGlobals.roomInfo.groundType);
		Assert.True(Game.Printed("[sound] footstepTileSlow"));
	}

	[Fact]
	public void FlashlightSwitchesOnAndOffRunsDownAndTakesANewBattery()
	{
		StartChapter1();
		GameGlobals.flashlightCollected = true;
		GameGlobals.batteries = 1;

		Commands.Run("press F");
		Assert.True(GameGlobals.flashlight.activeSelf);
		Assert.True(Game.Printed("[sound] flashlightSwitchOn"));
		Commands.Wait(Commands.FrameStep);
		Assert.True(Hud("AnchorBattery/flashlight_05_on").activeSelf);
		Assert.True(Hud("AnchorBattery/battery_01").activeSelf);

		Commands.Run("press F");
		Assert.False(GameGlobals.flashlight.activeSelf);
		Assert.True(Game.Printed("[sound] flashlightSwitchOff"));

		GameGlobals.batteryPower = 0.01f;
		Commands.Run("press F");
		Commands.Wait(2f);
		Assert.Equal(0f, GameGlobals.batteryPower);
		Assert.False(GameGlobals.flashlightActive);
		Assert.True(Hud("AnchorBattery/flashlight_01_off").activeSelf);
		Assert.True(GameGlobals.mainCameraTransform.Find("playerAmbientLight").gameObject.activeSelf);

		Commands.Run("press R");
		Assert.Equal(1.25f, GameGlobals.batteryPower);
		Assert.Equal(0, GameGlobals.batteries);
		Assert.True(Game.Printed("[sound] takeBattery"));
	}

	[Fact]
	public void ThirstGrowsAndHealthRecoversExceptWhileRunning()
	{
		StartChapter1();
		Commands.Wait(2f);
		GameGlobals.durst = 0.5f;
		GameGlobals.health = 0.5f;

		Commands.Wait(4f);
		Assert.InRange(GameGlobals.durst, 0.504f, 0.506f);
		Assert.InRange(GameGlobals.health, 0.5019f, 0.5021f);

		float health = GameGlobals.health;
		Commands.Run("hold LeftShift W 2");
		Assert.True(GameGlobals.health < health + 0.0001f);
	}

	[Fact]
	public void HoldingTabShowsTheInventoryWhereMovingBrowsesAndReleasingSelects()
	{
		StartChapter1();
		foreach (string line in new[] { "go item_Tape01Northpolyptica", "press E", "go item_Tape02Nightwatch", "press E" })
			Commands.Run(line);
		Commands.Wait(Commands.FrameStep);
		Assert.True(Game.Printed("[text] ID_INTRODUCTION_20"));

		EngineHost.Hold(KeyCode.Tab);
		Commands.Wait(0.2f);
		Assert.True(GameGlobals.inventoryController.transform.Find("inventoryCamera").gameObject.activeSelf);
		Assert.True(GameGlobals.playerDisabled);
		Commands.Run("hold D 0.5");
		EngineHost.Release(KeyCode.Tab);
		Commands.Wait(0.2f);

		Assert.False(GameGlobals.playerDisabled);
		Assert.Equal((int)InventoryController.InventoryIcon.Tape01Northpolyptica, GameGlobals.currentSelectedInventoryItem);
		Assert.Same(GameGlobals.inventoryController.inventoryIconTexture[GameGlobals.currentSelectedInventoryItem], Hud("AnchorInventoryIcon/icon").GetComponent<UITexture>().mainTexture);
	}

	[Fact]
	public void InteractTakesTheTargetedPickupAndTheBatteryOnlyAfterTheFlashlight()
	{
		StartChapter1();

		Commands.Run("look Battery");
		Commands.Run("press E");
		Commands.Wait(Commands.FrameStep);
		Assert.True(Game.Printed("[text] ID_INTRODUCTION_14"));
		Assert.Equal(0, GameGlobals.batteries);

		Commands.Run("look Flashlight");
		Commands.Run("press E");
		Assert.True(GameGlobals.flashlightCollected);
		Assert.True(Game.Printed("[sound] takeFlashlight"));

		Commands.Run("look Battery");
		Commands.Run("press E");
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(1, GameGlobals.batteries);
		Assert.True(GameGlobals.itemCollected[1]);
		Assert.True(Game.Printed("[sound] takeBattery"));
		Assert.True(Game.Printed("[text] ID_INTRODUCTION_06"));
		Assert.True(Hud("AnchorPickups/itemBatteries").activeSelf);
		Assert.True(Hud("AnchorBattery/battery_01").activeSelf);
		Assert.Null(GameObject.Find("Battery"));
	}

	[Fact]
	public void EscapePausesWithContinueOptionsAndQuitToTheMainMenu()
	{
		StartChapter1();

		Commands.Run("press Escape");
		Assert.Equal(GameGlobals.MainGameState.PAUSE, GameGlobals.mainGameState);
		Assert.True(GameGlobals.uiRootPause.activeSelf);
		Assert.False(GameGlobals.player.activeSelf);
		Assert.Equal(0f, Time.timeScale);

		Transform panels = GameGlobals.uiRootPause.transform.Find("AnchorCenter");
		Commands.Run("click OnButtonOptionsClicked");
		Assert.True(panels.Find("PanelOptionsDialog").gameObject.activeSelf);
		Commands.Run("click OnButtonOkClicked");
		Assert.True(panels.Find("PanelPauseDialog").gameObject.activeSelf);

		Commands.Run("click OnButtonContinueClicked");
		Commands.Wait(Commands.FrameStep);
		Assert.Equal(GameGlobals.MainGameState.MAIN, GameGlobals.mainGameState);
		Assert.True(GameGlobals.player.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		Commands.Run("press Escape");
		Commands.Run("click OnButtonQuitClicked");
		Assert.True(Game.WaitFor(() => Object.FindObjectsOfType<MainMenu>().Length == 1, 5f));
	}

	[Fact]
	public void HudDrawsCountersHealthBarHeadlineLockSymbolAndScreenFlash()
	{
		StartChapter1();
		HudDisplay hud = GameGlobals.hudDisplay;
		GameGlobals.matches = 3;
		GameGlobals.keysCollected = 2;
		GameGlobals.candles = 1;
		GameGlobals.health = 0.5f;
		hud.showHealth = true;
		hud.headlineText = "ID_HEADLINE";
		hud.showHeadline = true;
		hud.showLockSymbol = true;
		hud.showScreenFlash = true;
		hud.screenFlashValue = 1f;
		Commands.Wait(Commands.FrameStep);

		Assert.True(Hud("AnchorMatches/matches_03").activeSelf);
		Assert.True(Hud("AnchorKeys/key_02").activeSelf);
		Assert.True(Hud("AnchorCandles/candle_01").activeSelf);
		Assert.Equal(0.5f, Hud("AnchorHealth/bar").transform.localScale.x, 3);
		Assert.True(Game.Printed("[text] ID_HEADLINE"));
		Assert.True(Hud("AnchorLock").activeSelf);
		Assert.True(Hud("ScreenFlash").activeSelf);

		Commands.Wait(4f);
		Assert.False(Hud("AnchorLock").activeSelf);
		Assert.False(Hud("ScreenFlash").activeSelf);
	}
}
