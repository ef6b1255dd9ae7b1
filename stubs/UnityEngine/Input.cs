// Stand-in for Unity's engine (UnityEngine): Input (keys, mouse buttons and axes set by EngineHost), KeyCode, Cursor
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		UpArrow, DownArrow, LeftArrow, RightArrow,
		Escape, Space, Return, Tab, Backspace, Delete,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Mouse0, Mouse1, Mouse2
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static HashSet<KeyCode> current = new HashSet<KeyCode>();
		static HashSet<KeyCode> previous = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		// the keys of the frame about to run: held ones, and pressed ones for this frame only
		internal static void NextFrame()
		{
			previous = current;
			current = new HashSet<KeyCode>(held);
			current.UnionWith(pressed);
			down.Clear();
			down.UnionWith(pressed);
			foreach (KeyCode k in current)
				if (!previous.Contains(k))
					down.Add(k);
			pressed.Clear();
		}

		internal static void Clear()
		{
			held.Clear();
			pressed.Clear();
			axes.Clear();
			current.Clear();
			previous.Clear();
			down.Clear();
		}

		public static bool GetKey(KeyCode key) { return current.Contains(key); }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }

		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

		public static float GetAxis(string axisName)
		{
			return axes.TryGetValue(axisName, out float v) ? v : 0f;
		}
	}

	public enum CursorLockMode { None, Locked, Confined }

	public static class Cursor
	{
		public static CursorLockMode lockState;
		public static bool visible = true;
	}
}
