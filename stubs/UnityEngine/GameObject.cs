// Stand-in for Unity's engine (UnityEngine): GameObject (components, active state, Find)
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfField = true;
		[NonSerialized] internal bool inScene;
		[NonSerialized] internal bool keepOnLoad;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		// a GameObject outside the scene (a prefab asset) gets no callbacks until it is instantiated
		internal GameObject(string name, bool addToScene)
		{
			this.name = name;
			Transform t = new Transform();
			t.gameObject = this;
			components.Add(t);
			if (addToScene)
				World.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return activeSelfField; } }

		public bool activeInHierarchy
		{
			get { return activeSelfField && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value)
				return;
			activeSelfField = value;
			World.Refresh(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t)
					return t;
			return default(T);
		}

		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found, false);
			return found.ToArray();
		}

		// the components of this object and its descendants, those of inactive objects left out (as Unity does)
		internal bool Collect<T>(List<T> found, bool firstOnly)
		{
			if (!activeInHierarchy)
				return false;
			foreach (Component c in components)
				if (c is T t)
				{
					found.Add(t);
					if (firstOnly)
						return true;
				}
			foreach (Transform child in transform.children)
				if (child.gameObject.Collect(found, firstOnly) && firstOnly)
					return true;
			return false;
		}

		public T AddComponent<T>() where T : Component
		{
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour b && World.IsLive(this))
				b.Refresh(activeInHierarchy);
			return c;
		}

		// an active object by name, or by path "a/b" ("/a/b": a is a root)
		public static GameObject Find(string name)
		{
			string first = name.TrimStart('/');
			string rest = null;
			int slash = first.IndexOf('/');
			if (slash >= 0)
			{
				rest = first.Substring(slash + 1);
				first = first.Substring(0, slash);
			}
			foreach (GameObject go in World.objects)
			{
				if (go.destroyed || go.name != first || !go.activeInHierarchy || (name.StartsWith("/") && go.transform.parent != null))
					continue;
				if (rest == null)
					return go;
				Transform t = go.transform.Find(rest);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}
	}
}
