// Stand-in for Unity's engine (UnityEngine): the host API that plays the part of the Unity player (scenes, frames, input)
using System;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string persistentDataPath = "";
		public static bool isEditor;
		public static bool quitRequested;
		public static Action<string> output = Console.WriteLine;

		public static void RegisterScene(string name, Action build)
		{
			if (!World.scenes.ContainsKey(name))
				World.sceneOrder.Add(name);
			World.scenes[name] = build;
		}

		public static void LoadScene(string name) { World.Load(name); }

		// the objects at the root of the scene being built or played (not those kept from an earlier scene)
		public static GameObject[] SceneRoots() { return World.objects.FindAll(go => go.transform.parent == null && !go.keepOnLoad).ToArray(); }

		public static void Frame(float deltaTime) { World.Frame(deltaTime); }

		public static void Press(KeyCode key) { Input.pressed.Add(key); }

		public static void Hold(KeyCode key) { Input.held.Add(key); }

		public static void Release(KeyCode key) { Input.held.Remove(key); }

		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		public static void Seed(int seed) { Random.InitState(seed); }

		public static void Reset()
		{
			World.Clear();
			Input.Clear();
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			quitRequested = false;
		}
	}
}
