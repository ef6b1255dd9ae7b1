// Stand-in for Unity's engine (UnityEngine): Component, Behaviour, MonoBehaviour (callbacks found by name, in Unity's order)
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		[field: NonSerialized] public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T>()
		{
			List<T> found = new List<T>();
			gameObject.Collect(found, true);
			return found.Count > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		bool enabledField = true;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value)
					return;
				enabledField = value;
				if (this is MonoBehaviour b && World.IsLive(gameObject))
					b.Refresh(gameObject.activeInHierarchy);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool onEnabled;
		[NonSerialized] internal bool started;

		// Awake the first time the object is active, then OnEnable/OnDisable as "enabled and active" changes
		internal void Refresh(bool active)
		{
			if (active && !awoken)
			{
				awoken = true;
				World.behaviours.Add(this);
				Call("Awake");
			}
			bool on = active && enabled && !destroyed && gameObject.activeInHierarchy;
			if (on != onEnabled)
			{
				onEnabled = on;
				Call(on ? "OnEnable" : "OnDisable");
			}
		}

		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		internal void Call(string message)
		{
			Type type = GetType();
			if (!messages.TryGetValue(type, out Dictionary<string, MethodInfo> methods))
				messages[type] = methods = new Dictionary<string, MethodInfo>();
			if (!methods.TryGetValue(message, out MethodInfo m))
			{
				for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[message] = m;
			}
			if (m == null)
				return;
			try
			{
				m.Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException, type.Name + "." + message);
			}
		}
	}
}
