/*
 * Routes the Player input action map to whichever object is currently controlled. FixedUpdate
 * reads the Movement vector each physics step and passes it to movement.Move. The Interaction
 * action triggers whatever interactable interacting currently holds. canInput gates both paths,
 * SwitchInputTarget changes the controlled object, and inputMaster is supplied by InputInstaller.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using Zenject;

namespace BriraVo
{
    public class InputController : MonoBehaviour
    {
        [SerializeField] private Movement movement;
        [SerializeField] private Interacting interacting;
        [SerializeField] private bool canInput;
        [Inject] private InputMaster inputMaster; // Initialized by Zenject

        public void SetCanInput(bool value) => canInput = value;

        public void SwitchInputTarget(GameObject gameObject)
        {
            Movement tempMovement = gameObject.GetComponent<Movement>();
            // Both components are checked before either field is assigned, so a failed switch
            // leaves the previous target in place.
            if (tempMovement == null) throw new System.ArgumentException("game object don't have movement component");
            Interacting tempInteracting = gameObject.GetComponent<Interacting>();
            if (tempInteracting == null) throw new System.ArgumentException("game object don't have interacting component");

            movement = tempMovement;
            interacting = tempInteracting;
        }

        private void OnEnable()
        {
            inputMaster.Player.Enable();

            inputMaster.Player.Interaction.performed += InteractionOnPerformed;
        }

        private void OnDisable()
        {
            // Removing the handler before disabling mirrors OnEnable, so enabling again registers
            // it only once.
            inputMaster.Player.Interaction.performed -= InteractionOnPerformed;

            inputMaster.Player.Disable();
        }

        private void FixedUpdate()
        {
            if (!canInput) return;

            movement.Move(inputMaster.Player.Movement.ReadValue<Vector2>());
        }

        private void InteractionOnPerformed(InputAction.CallbackContext obj)
        {
            if (!canInput) return;
            
            // Nothing happens when no interactable is in range; the controlled object itself is
            // passed to Interact.
            interacting.CurrentInteractable?.Interact(interacting.gameObject);
        }
    }
}
