// Stand-in for Unity's engine (UnityEngine): the scene's objects, the frame loop, destroys and scene loads
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	internal static class World
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		internal static string pendingScene;
		static bool building;

		internal static bool IsLive(GameObject go) { return go.inScene && !go.destroyed && !building; }

		internal static void Add(GameObject go)
		{
			Place(go, true);
			Refresh(go);
		}

		// a hierarchy joins the scene or leaves it (a prefab outside the scene gets no callbacks)
		internal static void Place(GameObject go, bool inScene)
		{
			if (go.inScene != inScene)
			{
				go.inScene = inScene;
				if (inScene)
					objects.Add(go);
				else
					objects.Remove(go);
			}
			foreach (Transform child in go.transform.children)
				Place(child.gameObject, inScene);
		}

		// calls Awake / OnEnable / OnDisable down the hierarchy after an active state changed
		internal static void Refresh(GameObject go)
		{
			if (!IsLive(go))
				return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.destroyed)
					b.Refresh(active);
			foreach (Transform child in go.transform.children.ToArray())
				Refresh(child.gameObject);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Component c in go.components.ToArray())
					DestroyNow(c);
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				go.transform.parent?.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (obj is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour b)
				{
					if (b.onEnabled)
					{
						b.onEnabled = false;
						b.Call("OnDisable");
					}
					if (b.awoken)
						b.Call("OnDestroy");
					behaviours.Remove(b);
				}
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		internal static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.NextFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (!b.started && b.onEnabled)
				{
					b.started = true;
					b.Call("Start");
				}
			Run("Update");
			Run("LateUpdate");
			AudioSource.Advance(AudioListener.pause ? 0f : deltaTime);
			Animation.Advance(Time.deltaTime);
			DestroyDue();
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				Load(name);
			}
		}

		// the end of the frame: what Destroy asked for goes (also after a load, before the new scene's first Start)
		static void DestroyDue()
		{
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time)
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
		}

		static void Run(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && b.onEnabled)
					b.Call(message);
		}

		internal static void Load(string name)
		{
			if (!scenes.TryGetValue(name, out Action build))
				throw new ArgumentException("Scene '" + name + "' is not registered");
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad)
					DestroyNow(go);
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					Refresh(go);
			DestroyDue();
		}

		internal static void Clear()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			pendingScene = null;
			AudioSource.playing.Clear();
			Animation.playing.Clear();
		}
	}
}
