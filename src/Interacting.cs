/*
 * Tracks one interactable among this object's 2D trigger contacts and toggles its indicator.
 * Entering a trigger whose object has an IInteractable that reports CanInteract makes that
 * interactable current. Leaving that same object clears it. InputController reads
 * CurrentInteractable when the interact action fires.
 */
using BriraVo.InteractiveObjects;
using UnityEngine;

namespace BriraVo
{
    public class Interacting : MonoBehaviour
    {
        private IInteractable currentInteractable;
        public IInteractable CurrentInteractable => currentInteractable;

        private void OnTriggerEnter2D(Collider2D other)
        {
            IInteractable interactable = other.gameObject.GetComponent<IInteractable>();
            if (interactable == null) return;
            if (!interactable.CanInteract()) return;
            
            // A newer interactable replaces the current one, which stops indicating.
            if (currentInteractable != null) currentInteractable.StopIndicating();
            interactable.StartIndicating();
            currentInteractable = interactable;
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            IInteractable interactable = other.gameObject.GetComponent<IInteractable>();
            // Leaving any other interactable is ignored, so exiting an already replaced one keeps
            // the newer one. Leaving the newer one while still inside the older one leaves none
            // current until a trigger is entered again.
            if (interactable == null || interactable != currentInteractable) return;
            
            currentInteractable.StopIndicating();
            currentInteractable = null;
        }
    }
}
