using Rewired;
using UnityEngine;

public class InputManager : MonoBehaviour
{
    #region Fields
    private static InputManager _instance;
    #endregion

    #region Properties

    public static InputManager Instance
    {
        get
        {
            // AddComponent runs Awake right away, which sets _instance, so the new component
            // becomes the singleton.
            return _instance ?? new GameObject("Script.InputManager").AddComponent<InputManager>();
        }
    }

    #endregion

    #region Methods
    private void Awake()
    {
        // A duplicate is destroyed before subscribing, so only the surviving instance holds
        // Rewired handlers; its OnDestroy removals are harmless no-ops.
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }

        _instance = this;
        DontDestroyOnLoad(gameObject);

        // Rewired events
        ReInput.ControllerConnectedEvent += OnControllerConnected;
        ReInput.ControllerDisconnectedEvent += OnControllerDisconnected;
        ReInput.ControllerPreDisconnectEvent += OnControllerPreDisconnect;

        // Covers joysticks already present at startup; any already assigned to a player are
        // skipped.
        foreach (Joystick j in ReInput.controllers.Joysticks)
        {
            if (ReInput.controllers.IsJoystickAssigned(j)) continue;
            ReInput.players.GetPlayer(0).controllers.AddController(j, true);
        }
    }

    private void Update()
    {
    }

    private void OnControllerConnected(ControllerStatusChangedEventArgs args)
    {
        // It is important to realize that the OnConnected event will fire if ANY controller is connected, including auto-assigned Keyboard and Mouse
        Debug.Log("A controller was connected! Name = " + args.name + " Id = " + args.controllerId + " Type = " + args.controllerType);

        // Keyboard and mouse also raise this event, but only joysticks are assigned to player 0.
        if (args.controllerType != ControllerType.Joystick) return;

        // Automatically assign controller to player 0
        ReInput.players.GetPlayer(0).controllers.AddController(ReInput.controllers.GetJoystick(args.controllerId), true);
    }

    void OnControllerDisconnected(ControllerStatusChangedEventArgs args)
    {
        Debug.Log("A controller was disconnected! Name = " + args.name + " Id = " + args.controllerId + " Type = " + args.controllerType);
    }

    void OnControllerPreDisconnect(ControllerStatusChangedEventArgs args)
    {
        // This event lets you know that a controller is about to be completely removed.
        // You have should clean up any references to it here or else you will get warnings
        // that a device has been lost but references to it are still being held.
        Debug.Log("A controller is being disconnected! Name = " + args.name + " Id = " + args.controllerId + " Type = " + args.controllerType);
    }

    /// <summary>
    /// Rewired's events are static, so without unsubscribing they would keep calling into a
    /// destroyed object.
    /// </summary>
    void OnDestroy()
    {
        // Remove Rewired event subscriptions when this object is destroyed
        ReInput.ControllerConnectedEvent -= OnControllerConnected;
        ReInput.ControllerDisconnectedEvent -= OnControllerDisconnected;
        ReInput.ControllerPreDisconnectEvent -= OnControllerPreDisconnect;
    }
    #endregion
}
