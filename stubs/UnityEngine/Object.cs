// Stand-in for Unity's engine (UnityEngine): Object (null-when-destroyed, Destroy at the end of the frame, Instantiate as a deep clone)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] string nameField = "";
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return nameField; } set { nameField = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }

		public static void Destroy(Object obj, float t)
		{
			if (!IsNull(obj))
				World.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!IsNull(obj))
				World.DestroyNow(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		// the components of type T on the scene's active objects
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (GameObject go in World.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T t)
							found.Add(t);
			return found.ToArray();
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject ?? (original as Component)?.gameObject;
			if (go == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneTree(go, null, map);
			clone.name = go.name + "(Clone)";
			if (go.transform.parent != null)
			{
				clone.transform.position = go.transform.position;
				clone.transform.rotation = go.transform.rotation;
			}
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c && !(c is Transform))
					foreach (FieldInfo f in CopiedFields(c.GetType()))
						f.SetValue(pair.Value, CopyValue(f.GetValue(c), map));
			World.Add(clone);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject go, Transform parent, Dictionary<object, object> map)
		{
			GameObject clone = new GameObject(go.name, false);
			clone.activeSelfField = go.activeSelfField;
			map[go] = clone;
			map[go.transform] = clone.transform;
			clone.transform.localPosition = go.transform.localPosition;
			clone.transform.localRotation = go.transform.localRotation;
			clone.transform.localScale = go.transform.localScale;
			clone.transform.eulerHint = go.transform.eulerHint;
			if (parent != null)
				clone.transform.SetParent(parent, false);
			foreach (Component c in go.components)
				if (!(c is Transform))
				{
					Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.gameObject = clone;
					clone.components.Add(copy);
					map[c] = copy;
				}
			foreach (Transform child in go.transform.children)
				CloneTree(child.gameObject, clone.transform, map);
			return clone;
		}

		static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

		static List<FieldInfo> CopiedFields(Type type)
		{
			if (fieldCache.TryGetValue(type, out List<FieldInfo> list))
				return list;
			list = new List<FieldInfo>();
			for (Type t = type; t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.Attributes & FieldAttributes.NotSerialized) == 0)
						list.Add(f);
			fieldCache[type] = list;
			return list;
		}

		// Values inside a clone: engine objects of the cloned hierarchy are remapped, arrays, Lists and the game's
		// [Serializable] classes are copied, everything else is shared.
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v is Delegate)
				return v;
			if (map.TryGetValue(v, out object mapped))
				return mapped;
			Type t = v.GetType();
			if (v is Object || t.IsValueType)
				return v;
			if (t.IsArray && t.GetArrayRank() == 1)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = copy;
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(t);
				map[v] = copy;
				foreach (object e in (IList)v)
					copy.Add(CopyValue(e, map));
				return copy;
			}
			if ((t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsArray && t.Assembly != typeof(object).Assembly)
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				map[v] = copy;
				for (Type b = t; b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if ((f.Attributes & FieldAttributes.NotSerialized) == 0)
							f.SetValue(copy, CopyValue(f.GetValue(v), map));
				return copy;
			}
			return v;
		}
	}
}
