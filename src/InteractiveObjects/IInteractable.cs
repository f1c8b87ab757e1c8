/*
 * Contract for objects that accept interaction from a GameObject and toggle indication.
 */
using UnityEngine;

namespace BriraVo.InteractiveObjects
{
    public interface IInteractable
    {
        void Interact(GameObject go);
        bool CanInteract();

        void StartIndicating();

        void StopIndicating();
    }
}
