/*
 * Interactable that plays a two-stage climb on whoever interacts with it. Interact builds a
 * DOTween sequence that fires the Climb animator trigger through the actor's TriggerAnimation and
 * waits a fixed 0.33 seconds. It then tweens the actor to midGoal and afterwards to goal over the
 * two configured durations. Indicating only writes to the log.
 */
using DG.Tweening;
using UnityEngine;

namespace BriraVo.InteractiveObjects
{
    public class ClimbingTrigger : MonoBehaviour, IInteractable
    {
        [SerializeField] private Transform goal;
        [SerializeField] private Transform midGoal;
        [SerializeField] private float firstStageClimbDuration;
        [SerializeField] private float secondStageClimbDuration;

        public void Interact(GameObject go) => Climb(go);

        public bool CanInteract() => true;

        public void StartIndicating()
        {
            Debug.Log("Press something to interact");
        }

        public void StopIndicating()
        {
            Debug.Log("stopped");
        }

        private void Climb(GameObject go) // climbing animation
        {
            Sequence sequence = DOTween.Sequence();

            sequence.AppendCallback(() =>
                go.GetComponent<TriggerAnimation>().Play(Animator.StringToHash("Climb")));
            // The pause runs between firing the animation and the first movement tween.
            sequence.AppendInterval(0.33f);
            sequence.Append(go.transform.DOMove(midGoal.position, firstStageClimbDuration));
            // Both target positions are read when Climb builds the sequence, so moving the goal
            // transforms afterwards does not change a climb already under way.
            sequence.Append(go.transform.DOMove(goal.position, secondStageClimbDuration));
            
            sequence.Play();
        }
    }
}
