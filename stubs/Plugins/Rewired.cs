// Stand-in for Rewired: ReInput, Player (its actions read from the keyboard and mouse), Joystick, controller events
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
	public enum ControllerType { Keyboard, Mouse, Joystick }

	public class Joystick
	{
		public int id;
	}

	public class ControllerStatusChangedEventArgs : EventArgs
	{
		public string name;
		public int controllerId;
		public ControllerType controllerType;
	}

	public class Player
	{
		static readonly Dictionary<string, KeyCode> buttons = new Dictionary<string, KeyCode>
		{
			{ "Interact", KeyCode.E },
			{ "Pause", KeyCode.Escape },
			{ "Flashlight", KeyCode.F },
			{ "FlashlightReload", KeyCode.R },
			{ "Inventory", KeyCode.Tab },
			{ "Run", KeyCode.LeftShift },
			{ "CursorUp", KeyCode.UpArrow },
			{ "CursorDown", KeyCode.DownArrow },
			{ "CursorLeft", KeyCode.LeftArrow },
			{ "CursorRight", KeyCode.RightArrow },
		};

		// axis: negative key, positive key
		static readonly Dictionary<string, KeyCode[]> keyAxes = new Dictionary<string, KeyCode[]>
		{
			{ "MoveHorizontal", new[] { KeyCode.A, KeyCode.D } },
			{ "MoveVertical", new[] { KeyCode.S, KeyCode.W } },
		};

		static readonly Dictionary<string, string> mouseAxes = new Dictionary<string, string>
		{
			{ "ViewHorizontal", "Mouse X" },
			{ "ViewVertical", "Mouse Y" },
		};

		public readonly ControllerHelper controllers = new ControllerHelper();

		public bool GetButton(string action)
		{
			return Input.GetKey(Button(action));
		}

		public bool GetButtonDown(string action)
		{
			return Input.GetKeyDown(Button(action));
		}

		public float GetAxis(string action)
		{
			KeyCode[] keys;
			if (keyAxes.TryGetValue(action, out keys))
				return (Input.GetKey(keys[1]) ? 1f : 0f) - (Input.GetKey(keys[0]) ? 1f : 0f);
			string axis;
			if (mouseAxes.TryGetValue(action, out axis))
				return Input.GetAxis(axis);
			throw new ArgumentException("Rewired: no axis action " + action);
		}

		static KeyCode Button(string action)
		{
			KeyCode key;
			if (!buttons.TryGetValue(action, out key))
				throw new ArgumentException("Rewired: no button action " + action);
			return key;
		}

		public class ControllerHelper
		{
			public readonly List<Joystick> joysticks = new List<Joystick>();

			public void AddController(Joystick joystick, bool removeFromOtherPlayers)
			{
				if (!joysticks.Contains(joystick))
					joysticks.Add(joystick);
			}
		}
	}

	public static class ReInput
	{
		// Only the keyboard and the mouse are here: no joystick ever connects, so the events never fire.
		public static event Action<ControllerStatusChangedEventArgs> ControllerConnectedEvent;
		public static event Action<ControllerStatusChangedEventArgs> ControllerDisconnectedEvent;
		public static event Action<ControllerStatusChangedEventArgs> ControllerPreDisconnectEvent;

		public static readonly PlayerHelper players = new PlayerHelper();
		public static readonly ControllerHelper controllers = new ControllerHelper();

		public class PlayerHelper
		{
			readonly Player player = new Player();

			public Player GetPlayer(int playerId)
			{
				if (playerId != 0)
					throw new ArgumentOutOfRangeException("playerId", "Rewired: only player 0 exists");
				return player;
			}
		}

		public class ControllerHelper
		{
			public readonly List<Joystick> Joysticks = new List<Joystick>();

			public bool IsJoystickAssigned(Joystick joystick)
			{
				return players.GetPlayer(0).controllers.joysticks.Contains(joystick);
			}

			public Joystick GetJoystick(int joystickId)
			{
				return Joysticks.Find(j => j.id == joystickId);
			}
		}
	}
}
