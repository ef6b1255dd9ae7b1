// The start's menu scenes: the main menu (with its options and savegame dialogs), the story intro after New game, and the outtro after chapter 20.
using UnityEngine;

public static partial class Scenes
{
	public static void BuildMainMenu()
	{
		// the input's singleton: the first scene makes it, and it stays (DontDestroyOnLoad)
		Make("InputManager").AddComponent<InputManager>();
		GameObject uiRoot = Make("UI Root");
		uiRoot.AddComponent<UIRoot>();
		GameObject uiCamera = Make("UI Camera", uiRoot.transform);
		uiCamera.AddComponent<UICamera>();

		Panel(uiCamera, "PanelMainMenu", true);

		GameObject options = Panel(uiCamera, "PanelOptionsDialog", false);
		OptionsWidgets(options);

		GameObject savegames = Panel(uiCamera, "PanelSavegameDialog", false);
		Make("PopupListSlot", savegames.transform).AddComponent<UIPopupList>();
		savegames.AddComponent<SavegameDialog>();

		foreach (string panel in new[] { "PanelDimmer", "PanelBlack", "PanelLoadingScreen" })
			Make("Texture", Panel(uiCamera, panel, panel == "PanelBlack").transform).AddComponent<UITexture>();

		Make("UI Camera/anchorCredits/line1", uiRoot.transform).AddComponent<UILabel>();
		Make("UI Camera/anchorCredits/line2", uiRoot.transform).AddComponent<UILabel>();
		CreditsMenu credits = uiRoot.AddComponent<CreditsMenu>();
		credits.creditsTexts = new[] { "ID_CREDITS_LINE_1", "ID_CREDITS_LINE_2" };

		// the houses behind the menu, their windows' lights real ones
		BuildBgHouses().isMenu = true;

		GameObject menu = Make("MainMenu");
		AudioSource music = menu.AddComponent<AudioSource>();
		music.clip = Resources.Load<AudioClip>("menu_music");
		music.loop = true;
		menu.AddComponent<MainMenu>().menuMusicVolume = 0.5f;
	}

	public static void BuildStoryIntro()
	{
		Make("UIRoot/LoadingScreen/plane").AddComponent<UITexture>();
		GameObject sarah = Make("Sarah");
		sarah.AddComponent<Animation>();
		sarah.AddComponent<SarahIntro>();
		Make("StoryIntro").AddComponent<StoryIntro>();
	}

	public static void BuildOuttro()
	{
		BuildAudio();
		Make("MainCamera").AddComponent<Camera>();

		BuildWeather();

		GameObject uiRoot = Make("UIRoot");
		foreach (string plane in new[] { "LoadingScreen/plane", "ScreenFader/fadeplane", "Jumpscare/plane" })
			Make(plane, uiRoot.transform).AddComponent<UITexture>();
		Make("AnchorUpscroll/upscrollText", uiRoot.transform);

		// the camera's way: along the street to the house, then through the music room, then the ice-cream van
		Make("CameraDestPos").transform.position = new Vector3(0f, 2f, 40f);
		Make("CameraTargetPos").transform.position = new Vector3(0f, 5f, 60f);
		Make("musicRoomCamPosStart").transform.position = new Vector3(10f, 4f, 55f);
		Make("musicRoomCamPosEnd").transform.position = new Vector3(14f, 4f, 55f);
		Make("CameraEndCutPosition").transform.position = new Vector3(0f, 2f, 20f);
		// the ice-cream van driving past before the last cut's camera, with its melody
		Eiswagen(Make("Effect_Eiswagen"), new Vector3(-20f, 0f, 35f), 5f).isOuttro = true;

		GameObject outtro = Make("Outtro");
		outtro.AddComponent<LODManager>();
		RoomInfo roomInfo = outtro.AddComponent<RoomInfo>();
		roomInfo.useStaticValues = true;
		roomInfo.roomIdMaps = new Texture2D[0];
		roomInfo.undergroundMaps = new Texture2D[0];
		roomInfo.yStartMaps = new float[0];
		outtro.AddComponent<MainOuttro>();
	}

	static GameObject Panel(GameObject uiCamera, string name, bool active)
	{
		GameObject panel = Make(name, uiCamera.transform);
		panel.AddComponent<UIPanel>();
		panel.SetActive(active);
		return panel;
	}
}
