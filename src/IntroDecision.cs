/*
 * Applies the player's intro choice between two serialized robots. Sacrifice plays the sacrifice
 * and rise animations and moves camera and input to robot2. Kill plays the kill and die
 * animations, keeps control on robot1 and lowers the robots' relation. Both re-enable input,
 * deactivate this object and then invoke onDecisionMade. Animation names are hashed once in Awake.
 */
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace BriraVo
{
    public class IntroDecision : MonoBehaviour
    {
        [SerializeField]
        GameObject robot1, robot2;

        [SerializeField]
        UnityEvent onDecisionMade;
        [SerializeField]
        string killAnimation, dieAnimation, sacrificeAnimation, riseAnimation;
        
        [Inject]
        GameManager gameManager;

        int killAnimationHash, dieAnimationHash, sacrificeAnimationHash, riseAnimationHash;

        void Awake()
        {
            killAnimationHash = Animator.StringToHash(killAnimation);
            dieAnimationHash = Animator.StringToHash(dieAnimation);
            sacrificeAnimationHash = Animator.StringToHash(sacrificeAnimation);
            riseAnimationHash = Animator.StringToHash(riseAnimation);
        }
        public void Sacrifice()
        {
            robot1.GetComponent<TriggerAnimation>().Play(sacrificeAnimationHash);
            robot2.GetComponent<TriggerAnimation>().Play(riseAnimationHash);

            // robot1 copies robot2's rotation before robot2 is reset, so swapping the two lines
            // would give robot1 the identity rotation.
            robot1.transform.rotation = robot2.transform.rotation;
            robot2.transform.rotation = Quaternion.identity;

            gameManager.CameraFollow.SwitchTarget(robot2);
            gameManager.InputController.SwitchInputTarget(robot2);
            gameManager.InputController.SetCanInput(true);

            gameObject.SetActive(false);
            
            onDecisionMade.Invoke();
        }

        public void Kill()
        {
            robot1.GetComponent<TriggerAnimation>().Play(killAnimationHash);
            robot2.GetComponent<TriggerAnimation>().Play(dieAnimationHash);

            gameManager.CameraFollow.SwitchTarget(robot1);
            gameManager.InputController.SwitchInputTarget(robot1);
            gameManager.InputController.SetCanInput(true);
            // Only the Kill path changes the relation here.
            gameManager.RobotsRelation.DecreaseRelation();

            gameObject.SetActive(false);
            
            onDecisionMade.Invoke();
        }
    }
}
