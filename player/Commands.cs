// The start's typed commands: what the player of the console start does with keys, mouse and NGUI buttons.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

public static class Commands
{
	public const float FrameStep = 1f / 30f;

	// runs one command line; returns false on "quit" or when the game has quit
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return true;
		string name = words.Length > 1 ? words[1] : "";
		float seconds;
		KeyCode key;
		switch (words[0])
		{
			case "wait":
				if (Number(name, out seconds))
					Wait(seconds);
				break;
			case "press":
				if (!Key(name, out key))
					break;
				EngineHost.Press(key);
				Wait(FrameStep);
				break;
			case "hold":
				string[] keys = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				KeyCode[] held = new KeyCode[Math.Max(keys.Length - 2, 0)];
				bool understood = Number(keys.Length > 1 ? keys[keys.Length - 1] : "", out seconds);
				for (int i = 0; i < held.Length && understood; i++)
					understood = Key(keys[i + 1], out held[i]);
				if (!understood)
					break;
				foreach (KeyCode k in held)
					EngineHost.Hold(k);
				Wait(seconds);
				foreach (KeyCode k in held)
					EngineHost.Release(k);
				break;
			case "click":
				Click(name);
				Wait(FrameStep);
				break;
			case "set":
				Set(name, words.Length > 2 ? words[2] : "");
				Wait(FrameStep);
				break;
			case "look":
				Look(name);
				break;
			case "go":
				Go(name);
				break;
			case "quit":
				return false;
			default:
				EngineHost.output("unknown command: " + words[0]);
				break;
		}
		return !EngineHost.quitRequested;
	}

	public static void Wait(float seconds)
	{
		for (float t = 0f; t < seconds - 0.0001f && !EngineHost.quitRequested; t += FrameStep)
			EngineHost.Frame(FrameStep);
	}

	// false, with a line printed, for a word that is no number or no KeyCode name
	static bool Number(string word, out float number)
	{
		if (float.TryParse(word, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number))
			return true;
		EngineHost.output("not a number: " + word);
		return false;
	}

	static bool Key(string word, out KeyCode key)
	{
		if (Enum.TryParse(word, true, out key))
			return true;
		EngineHost.output("not a key: " + word);
		return false;
	}

	// what an NGUI button does: calls the public method on the active script that has it
	static void Click(string method)
	{
		foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
		{
			MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (m != null && script.enabled && script.gameObject.activeInHierarchy)
			{
				m.Invoke(script, null);
				return;
			}
		}
		EngineHost.output("nothing to click: " + method);
	}

	// what dragging a slider, ticking a box or picking from a list does
	static void Set(string widget, string value)
	{
		GameObject go = GameObject.Find(widget);
		UISlider slider = go != null ? go.GetComponent<UISlider>() : null;
		UIToggle toggle = go != null ? go.GetComponent<UIToggle>() : null;
		UIPopupList list = go != null ? go.GetComponent<UIPopupList>() : null;
		if (slider != null)
			slider.value = Number(value, out float number) ? number : slider.value;
		else if (toggle != null && bool.TryParse(value, out bool tick))
			toggle.value = tick;
		else if (toggle != null)
			EngineHost.output("not true or false: " + value);
		else if (list != null)
			list.value = value;
		else
			EngineHost.output("no widget: " + widget);
	}

	// what moving the mouse does: turns the player and the camera until they face the named object
	static void Look(string name)
	{
		GameObject target = GameObject.Find(name);
		Camera cam = Camera.main;
		if (target == null || cam == null)
		{
			EngineHost.output("nothing to look at: " + name);
			return;
		}
		MouseLook[] looks = UnityEngine.Object.FindObjectsOfType<MouseLook>();
		float perUnit = (looks.Length > 0 ? looks[0].sensitivityX : 15f) * Settings.mouseSensitivityFactor / 4f;
		for (int i = 0; i < 30; i++)
		{
			Vector3 to = Quaternion.Inverse(cam.transform.rotation) * (target.transform.position - cam.transform.position);
			float yaw = MathF.Atan2(to.x, to.z) * 180f / MathF.PI;
			float pitch = MathF.Atan2(to.y, MathF.Sqrt(to.x * to.x + to.z * to.z)) * 180f / MathF.PI;
			if (Mathf.Abs(yaw) < 0.5f && Mathf.Abs(pitch) < 0.5f)
				break;
			EngineHost.SetAxis("Mouse X", yaw / perUnit);
			EngineHost.SetAxis("Mouse Y", pitch / perUnit * (Settings.invertMouseAxis ? -1f : 1f));
			EngineHost.Frame(FrameStep);
		}
		EngineHost.SetAxis("Mouse X", 0f);
		EngineHost.SetAxis("Mouse Y", 0f);
	}

	// what walking does: looks at the named object and walks, W held a frame at a time, until it is within the
	// player's reach (2 m from the eyes, as CameraTargeting has it), or until the player gets no nearer
	static void Go(string name)
	{
		GameObject target = GameObject.Find(name);
		if (target == null || Camera.main == null)
		{
			EngineHost.output("nothing to go to: " + name);
			return;
		}
		float nearest = float.MaxValue;
		for (float stuck = 0f; stuck < 1f && !EngineHost.quitRequested; stuck += FrameStep)
		{
			Look(name);
			float distance = Vector3.Distance(Camera.main.transform.position, target.transform.position);
			if (distance < 1.8f)
				break;
			if (distance < nearest - 0.01f)
			{
				nearest = distance;
				stuck = 0f;
			}
			EngineHost.Hold(KeyCode.W);
			EngineHost.Frame(FrameStep);
			EngineHost.Release(KeyCode.W);
		}
		Wait(FrameStep);
		Look(name);
	}
}
