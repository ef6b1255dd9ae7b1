// Stand-in for Unity's engine (UnityEngine): Application, Debug (printed through EngineHost.output), Resources (placeholder assets)
using System;

namespace UnityEngine
{
	public static class Application
	{
		public static bool isEditor { get { return EngineHost.isEditor; } }

		public static string persistentDataPath { get { return EngineHost.persistentDataPath; } }

		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		public static void Quit() { EngineHost.quitRequested = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.output(message?.ToString() ?? "Null"); }

		public static void LogWarning(object message) { Log(message); }

		public static void LogError(object message) { Log(message); }

		internal static void LogException(Exception e, string where)
		{
			Log(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// a blank asset of the asked type named after the path's last part (an Object asked for plainly is an AudioClip,
		// the game's only use); a GameObject is an empty prefab outside the scene
		static Object Load(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(GameObject))
				return new GameObject(name, false);
			Object asset = type == typeof(Object) ? new AudioClip() : (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
	}
}
