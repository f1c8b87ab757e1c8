/*
 * On the first player trigger contact, starts a dialog, stops the player and disables input.
 */
using UnityEngine;
using Zenject;

namespace BriraVo.InteractiveObjects
{
    public class RobotInteraction : MonoBehaviour
    {
        [SerializeField] private DialogController dialogController;
        [Inject] GameManager gameManager;
        private bool played;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (played) return;
            if(other.gameObject.layer != LayerMask.NameToLayer("Player")) return;
            dialogController.StartDialog(other.gameObject);
            // Stops the player in place; the null-conditional skips this if no Movement component
            // exists.
            other.gameObject.GetComponent<Movement>()?.Move(Vector2.zero);
            gameManager.InputController.SetCanInput(false);
            played = true;
        }
    }
}
