using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	static GameObject Panel(string name)
	{
		return GameObject.Find("UI Root").transform.Find("UI Camera/" + name).gameObject;
	}

	static bool Loaded<T>() where T : Object
	{
		return Object.FindObjectsOfType<T>().Length > 0;
	}

	// the main menu after its fade in
	static void StartMenu()
	{
		Game.Start(GameGlobals.LevelMainMenu);
		Commands.Wait(2.1f);
	}

	// the start's arguments: a value set before Awake; a field no script on the object has, and a name no scene holds,
	// each print a line
	[Fact]
	public void ArgumentsSetTheInspectorsValuesAndMisspeltOnesPrintALine()
	{
		Game.Start(GameGlobals.LevelMainMenu, -1, "MainMenu.menuMusicVolume=0.25", "MainMenu.menuMusicVolumen=1", "MainMenue.menuMusicVolume=1", "MainMenu");
		Assert.Equal(0.25f, Object.FindObjectsOfType<MainMenu>()[0].menuMusicVolume);
		Assert.True(Game.Printed("no field menuMusicVolumen on MainMenu"));
		Assert.True(Game.Printed("no field  on MainMenu"));
		Scenes.CheckArguments();
		Assert.True(Game.Printed("no object named MainMenue in any scene"));
		Assert.False(Game.Printed("no object named MainMenu in any scene"));
	}

	[Fact]
	public void MainMenuFadesInWithItsMusic()
	{
		Game.Start(GameGlobals.LevelMainMenu);
		UITexture black = Panel("PanelBlack").transform.Find("Texture").GetComponent<UITexture>();
		Assert.True(black.alpha > 0.9f);
		Assert.True(Game.Printed("[sound] menu_music"));
		Commands.Wait(2.1f);
		Assert.False(Panel("PanelBlack").activeSelf);
		Assert.True(Panel("PanelMainMenu").activeSelf);
	}

	[Fact]
	public void NewGameGoesThroughTheStoryIntroToChapter1()
	{
		StartMenu();
		Commands.Run("click OnButtonNewGameClicked");
		Assert.True(Game.WaitFor(() => Loaded<StoryIntro>(), 3f));
		Assert.Equal(0, GameGlobals.chapterIndex);
		Commands.Wait(Commands.FrameStep);
		Assert.True(GameObject.Find("Sarah").GetComponent<Animation>().IsPlaying("idle"));
		Assert.True(Game.WaitFor(() => Loaded<MainGame>(), 20f));
		Assert.Equal(0, GameGlobals.chapterIndex);
	}

	[Fact]
	public void AJoystickConnectedAtTheStartIsAssignedToPlayerZero()
	{
		Rewired.Joystick pad = new Rewired.Joystick { id = 7 };
		Rewired.ReInput.controllers.Joysticks.Add(pad);
		try
		{
			Game.Start(GameGlobals.LevelMainMenu);
			Assert.True(Rewired.ReInput.controllers.IsJoystickAssigned(pad));
		}
		finally
		{
			Rewired.ReInput.controllers.Joysticks.Remove(pad);
		}
	}

	[Fact]
	public void CreditsFadeTwoLinesInAndOutInTurn()
	{
		Game.Start(GameGlobals.LevelMainMenu);
		Object.FindObjectsOfType<CreditsMenu>()[0].creditsTexts = new[] { "A", "B", "C", "D" };
		UILabel line1 = GameObject.Find("UI Root/UI Camera/anchorCredits/line1").GetComponent<UILabel>();
		Assert.True(Game.WaitFor(() => line1.text == "A", 10f));
		Assert.True(Game.WaitFor(() => line1.alpha >= 1f, 3f));
		Assert.True(Game.WaitFor(() => line1.alpha <= 0f, 6f));
		Assert.True(Game.WaitFor(() => line1.text == "C", 3f));
		Assert.True(Game.Printed("[text] D"));
	}

	[Fact]
	public void LoadGameListsTheSavedChaptersAndLoadsTheChosenOne()
	{
		Game.Start(GameGlobals.LevelMainScene, 0);
		Savegames.Save(2);
		Savegames.Save(4);
		EngineHost.LoadScene(GameGlobals.LevelMainMenu);
		Commands.Wait(2.1f);
		Commands.Run("click OnButtonLoadGameClicked");
		UIPopupList slots = GameObject.Find("PopupListSlot").GetComponent<UIPopupList>();
		Assert.Equal(new[] { "ID_GAMETIME_01", "ID_GAMETIME_03", "ID_GAMETIME_05" }, slots.items);
		Commands.Run("set PopupListSlot ID_GAMETIME_03");
		Commands.Run("click OnButtonOkClicked");
		Assert.True(Game.WaitFor(() => Loaded<MainGame>(), 3f));
		Assert.Equal(2, GameGlobals.chapterIndex);
	}

	[Fact]
	public void LoadGameWithNoneChosenGoesBack()
	{
		StartMenu();
		Commands.Run("click OnButtonLoadGameClicked");
		Assert.Empty(GameObject.Find("PopupListSlot").GetComponent<UIPopupList>().items);
		Commands.Run("click OnButtonOkClicked");
		Commands.Wait(2.1f);
		Assert.True(Panel("PanelMainMenu").activeSelf);
		Assert.False(Panel("PanelSavegameDialog").activeSelf);
		Assert.False(Panel("PanelLoadingScreen").activeSelf);
	}

	static void ChangeOptions()
	{
		Settings.Restore();
		StartMenu();
		Commands.Run("click OnButtonOptionsClicked");
		Commands.Run("set SliderBrightness 0.8");
		Commands.Run("set SliderVolume 0.3");
		Commands.Run("set PopupListLanguage German");
		Commands.Run("set PopupListGraphicsQuality High");
		Commands.Run("set SliderMouseSensitivity 1");
		Commands.Run("set ToggleInvertMouse true");
	}

	[Fact]
	public void OptionsOkSavesAndAppliesTheSettings()
	{
		ChangeOptions();
		Commands.Run("click OnButtonOkClicked");
		Assert.True(Panel("PanelMainMenu").activeSelf);
		Assert.Equal(0.8f, GameGlobals.globalBrightness);
		Assert.Equal(0.5f * 0.3f, GameObject.Find("MainMenu").GetComponent<AudioSource>().volume, 3);
		Assert.Equal("German", Localization.language);
		Settings.Restore();
		Assert.True(Settings.Load());
		Assert.Equal(0.8f, Settings.brightness);
		Assert.Equal(0.3f, Settings.userVolume);
		Assert.Equal(Language.German, Settings.language);
		Assert.Equal(GraphicsQuality.High, Settings.graphicsQuality);
		Assert.Equal(7f, Settings.mouseSensitivityFactor);
		Assert.True(Settings.invertMouseAxis);
		Settings.Restore();
		Settings.SetLanguage(Settings.language);
	}

	[Fact]
	public void OptionsCancelKeepsTheOldSettings()
	{
		ChangeOptions();
		Assert.Equal(0.8f, Settings.brightness);
		Commands.Run("click OnButtonCancelClicked");
		Assert.True(Panel("PanelMainMenu").activeSelf);
		Assert.Equal(0.5f, Settings.brightness);
		Assert.Equal(1f, Settings.userVolume);
		Assert.Equal(Language.English, Settings.language);
		Assert.Equal(GraphicsQuality.Medium, Settings.graphicsQuality);
		Assert.Equal(4f, Settings.mouseSensitivityFactor);
		Assert.False(Settings.invertMouseAxis);
		Assert.False(File.Exists(Path.Combine(EngineHost.persistentDataPath, "settings.dat")));
	}

	// the start loads settings.dat before the menu, or saves the defaults where there is none: the options set come back
	// after a restart, in the dialog and in the menu music's volume
	[Fact]
	public void TheStartLoadsTheSavedSettingsOrSavesTheDefaults()
	{
		Game.Start(GameGlobals.LevelMainMenu);
		Program.OpenMainMenu();
		Assert.True(File.Exists(Path.Combine(EngineHost.persistentDataPath, "settings.dat")));
		Commands.Wait(2.1f);
		Commands.Run("click OnButtonOptionsClicked");
		Commands.Run("set SliderBrightness 0.9");
		Commands.Run("set SliderVolume 0.4");
		Commands.Run("set ToggleInvertMouse true");
		Commands.Run("click OnButtonOkClicked");

		Settings.Restore();	// a new run's settings
		Program.OpenMainMenu();
		Commands.Wait(2.1f);
		Assert.Equal(0.5f * 0.4f, GameObject.Find("MainMenu").GetComponent<AudioSource>().volume, 3);
		Commands.Run("click OnButtonOptionsClicked");
		Assert.Equal(0.9f, GameObject.Find("SliderBrightness").GetComponent<UISlider>().value);
		Assert.Equal(0.4f, GameObject.Find("SliderVolume").GetComponent<UISlider>().value);
		Assert.True(GameObject.Find("ToggleInvertMouse").GetComponent<UIToggle>().value);
		Settings.Restore();
	}

	[Theory]
	[InlineData("press Escape")]
	[InlineData("click OnButtonQuitClicked")]
	public void QuitFadesOutAndEndsTheProgram(string command)
	{
		StartMenu();
		Commands.Run(command);
		Assert.True(Panel("PanelDimmer").activeSelf);
		Assert.False(EngineHost.quitRequested);
		Assert.True(Game.WaitFor(() => EngineHost.quitRequested, 2.1f));
	}

	[Fact]
	public void OuttroPlaysAndReturnsToTheMainMenu()
	{
		Game.Start(GameGlobals.LevelOuttro);
		Assert.True(Game.WaitFor(() => Loaded<MainMenu>(), 1000f));
		Assert.True(Game.Printed("[sound] Eiswagen"));
		Assert.True(Game.Printed("[sound] shock_instant_02"));
	}
}
