/*
 * Walks the tutorial robot right each physics step until this object enters one named like
 * tutorialEndTrigger. It then stops the robot and starts a dialog on that object. MadeDecision
 * deactivates the end trigger object.
 */
using UnityEngine;

namespace BriraVo
{
    public class TutorialScript : MonoBehaviour
    {
        [SerializeField] private Movement tutorialRobotMovement;
        [SerializeField] private GameObject tutorialEndTrigger;
        private bool isPlayingTutorial;

        private void Start()
        {
            isPlayingTutorial = true;
        }

        private void FixedUpdate()
        {
            if (!isPlayingTutorial) return;

            tutorialRobotMovement.Move(Vector2.right.normalized);
        }

        public void MadeDecision()
        {
            tutorialEndTrigger.SetActive(false);
        }
        
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (!isPlayingTutorial) return;
            // Matching is by name, so any object with the same name also ends the tutorial.
            if (other.gameObject.name != tutorialEndTrigger.name) return;

            isPlayingTutorial = false;
            // A zero input sets movementDirection to zero, so VelocityX and the animator's
            // horizontal speed drop to 0.
            tutorialRobotMovement.Move(Vector2.zero);
            // The entered object must carry a DialogController.
            other.GetComponent<DialogController>().StartDialog(other.gameObject);
        }
    }
}
