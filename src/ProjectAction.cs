using UnityEngine.InputSystem;

/// <summary>
/// The player's input actions, as Unity generates them from the project's input actions asset.
/// </summary>
public class ProjectAction
{
    public PlayerActions Player { get; } = new PlayerActions();

    public class PlayerActions
    {
        public InputAction Reset { get; } = new InputAction("Reset", InputActionType.Button, "<Keyboard>/r");
        public InputAction Lunge { get; } = new InputAction("Lunge", InputActionType.Button, "<Keyboard>/e");
        public InputAction Respawn { get; } = new InputAction("Respawn", InputActionType.Button, "<Keyboard>/t");
        public InputAction Grapple { get; } = new InputAction("Grapple", InputActionType.Button, "<Mouse>/rightButton");

        public void Enable()
        {
            Reset.Enable();
            Lunge.Enable();
            Respawn.Enable();
            Grapple.Enable();
        }
    }
}
