using UnityEngine.InputSystem;

namespace BriraVo
{
    /// <summary>
    /// The input class generated from the project's input actions: the Player map with the
    /// Movement value (Vector2) and the Interaction button.
    /// </summary>
    public class InputMaster
    {
        public PlayerActions Player { get; } = new PlayerActions();

        public void Enable() => Player.Enable();

        public void Disable() => Player.Disable();

        public class PlayerActions
        {
            public InputAction Movement { get; } = new InputAction("Movement", InputActionType.Value);
            public InputAction Interaction { get; } = new InputAction("Interaction", InputActionType.Button);

            public void Enable()
            {
                Movement.Enable();
                Interaction.Enable();
            }

            public void Disable()
            {
                Movement.Disable();
                Interaction.Disable();
            }
        }
    }
}
