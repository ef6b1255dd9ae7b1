// The start's scenes: one builder per scene name, each creating only the objects that the scene's scripts look up,
// with the game's real components on them and the inspector values they need (no level, no art).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	// the inspector's values from the start's arguments (NAME.FIELD=VALUE), set as each scene is built
	static readonly List<string> inspectorValues = new List<string>();

	// the scenes in their build order, each with its builder
	static readonly (string name, Action build)[] scenes =
	{
		(GameGlobals.LevelMainMenu, BuildMainMenu), (GameGlobals.LevelStoryIntro, BuildStoryIntro),
		(GameGlobals.LevelMainScene, BuildMainScene), (GameGlobals.LevelOuttro, BuildOuttro),
	};

	public static void Register()
	{
		foreach (var scene in scenes)
			EngineHost.RegisterScene(scene.name, () => Build(scene.build));
	}

	// the start's arguments: "--editor" runs as the Unity editor does, NAME.FIELD=VALUE is what the inspector sets
	public static void Arguments(string[] args)
	{
		EngineHost.isEditor = Array.IndexOf(args, "--editor") >= 0;
		inspectorValues.Clear();
		foreach (string arg in args)
			if (arg != "--editor")
				inspectorValues.Add(arg);
	}

	// one line for each argument that names no object of any scene (each scene built, not woken, then cleared; the
	// scenes are registered again after it)
	public static void CheckArguments()
	{
		if (inspectorValues.Count == 0)
			return;
		HashSet<string> found = new HashSet<string>();
		foreach (var scene in scenes)
		{
			EngineHost.RegisterScene(scene.name, () =>
			{
				scene.build();
				foreach (string value in inspectorValues)
					if (GameObject.Find(ObjectName(value)) != null)
						found.Add(value);
				throw new OperationCanceledException();
			});
			try
			{
				EngineHost.LoadScene(scene.name);
			}
			catch (OperationCanceledException)
			{
			}
		}
		EngineHost.Reset();
		foreach (string value in inspectorValues)
			if (!found.Contains(value))
				EngineHost.output("no object named " + ObjectName(value) + " in any scene: " + value);
	}

	static string ObjectName(string value)
	{
		int equals = value.IndexOf('=');
		int dot = equals > 0 ? value.LastIndexOf('.', equals) : -1;
		return dot > 0 ? value.Substring(0, dot) : value;
	}

	// a scene built, then the inspector's values set on its scripts before their Awake
	public static void Build(Action build)
	{
		build();
		foreach (string value in inspectorValues)
		{
			GameObject go = GameObject.Find(ObjectName(value));
			if (go != null)
				SetField(go, value.Substring(Math.Min(ObjectName(value).Length + 1, value.Length)));
		}
	}

	// FIELD=VALUE on the script of go that has that public field (bool, int, float, enum, string)
	static void SetField(GameObject go, string fieldAndValue)
	{
		string[] parts = fieldAndValue.Split('=', 2);
		foreach (MonoBehaviour script in Array.FindAll(go.GetComponentsInChildren<MonoBehaviour>(), s => s.gameObject == go))
		{
			FieldInfo field = script.GetType().GetField(parts[0], BindingFlags.Public | BindingFlags.Instance);
			if (field == null)
				continue;
			try
			{
				field.SetValue(script, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, parts[1], true) : Convert.ChangeType(parts[1], field.FieldType, CultureInfo.InvariantCulture));
			}
			catch (Exception)
			{
				EngineHost.output("not a value for " + go.name + "." + parts[0] + ": " + (parts.Length > 1 ? parts[1] : ""));
			}
			return;
		}
		EngineHost.output("no field " + parts[0] + " on " + go.name);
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
