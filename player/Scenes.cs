// The start's scenes: one builder per scene name, each creating only the objects that the scene's scripts look up,
// with the game's real components on them and the inspector values they need (no level, no art).
using UnityEngine;

public static partial class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene(GameGlobals.LevelMainMenu, BuildMainMenu);
		EngineHost.RegisterScene(GameGlobals.LevelStoryIntro, BuildStoryIntro);
		EngineHost.RegisterScene(GameGlobals.LevelMainScene, BuildMainScene);
		EngineHost.RegisterScene(GameGlobals.LevelOuttro, BuildOuttro);
	}

	// the object at "a/b/c" below parent (or at the root), made where missing
	public static GameObject Make(string path, Transform parent = null)
	{
		GameObject go = null;
		foreach (string name in path.Split('/'))
		{
			Transform found = parent != null ? parent.Find(name) : null;
			go = found != null ? found.gameObject : new GameObject(name);
			if (found == null && parent != null)
				go.transform.SetParent(parent, false);
			parent = go.transform;
		}
		return go;
	}

	// the options dialog on its panel, with the widgets it finds and the quality warning its menus show
	static void OptionsWidgets(GameObject options)
	{
		foreach (string slider in new[] { "SliderBrightness", "SliderVolume", "SliderMouseSensitivity" })
			Make(slider, options.transform).AddComponent<UISlider>();
		foreach (string list in new[] { "PopupListLanguage", "PopupListSpeakerMode", "PopupListGraphicsQuality", "PopupListShadowQuality", "PopupListObjectDetail", "PopupListReflectionsQuality" })
			Make(list, options.transform).AddComponent<UIPopupList>();
		Make("ToggleInvertMouse", options.transform).AddComponent<UIToggle>();
		Make("WarningQuality", options.transform).AddComponent<UILabel>();
		options.AddComponent<OptionsDialog>();
	}
}
