using System;
using UnityEngine.InputSystem;

/// <summary>
/// The game's gamepad actions, as the Input System generates them from its Player action map.
/// </summary>
public class PlayerControls
{
    public PlayerActions Player { get; } = new PlayerActions();

    public void Enable() => Array.ForEach(Player.All, action => action.Enable());

    public void Disable() => Array.ForEach(Player.All, action => action.Disable());

    public class PlayerActions
    {
        public InputAction Move { get; } = new InputAction("<Gamepad>/leftStick");
        public InputAction Jump { get; } = new InputAction("<Gamepad>/buttonSouth");
        public InputAction B { get; } = new InputAction("<Gamepad>/buttonEast");
        public InputAction StartEntrer { get; } = new InputAction("<Gamepad>/start");

        public InputAction[] All => new[] { Move, Jump, B, StartEntrer };
    }
}
