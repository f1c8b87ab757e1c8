/*
 * Applies one of three choices the player makes at a bridge. Sacrifice hands camera and input to
 * robot2, Kill keeps them on robot1 and lowers the robots' relation, and FindOtherWay repairs the
 * relation and swaps the well for a blocking collider. robot1 is public so
 * DialogController.StartDialog can set it to the robot that started the dialog. Every choice ends
 * by hiding this object and then raising onDecisionMade.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Zenject;

namespace BriraVo
{
    public class BridgeDecision : MonoBehaviour
    {
        public GameObject robot1;
        public GameObject robot2;

        [SerializeField]
        UnityEvent onDecisionMade;
        [SerializeField]
        string killAnimation, dieAnimation, sacrificeAnimation, riseAnimation;
        [SerializeField]
        GameObject bridge, well, colliderBlocker;
        
        [Inject]
        GameManager gameManager;

        /// <summary>
        /// Filled once in Awake, so the choice methods pass integer hashes to TriggerAnimation.Play
        /// instead of hashing the serialized names on every call.
        /// </summary>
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

            // robot1 takes robot2's current facing before robot2 is reset to identity, so swapping
            // these two lines would leave robot1 at identity.
            robot1.transform.rotation = robot2.transform.rotation;
            robot2.transform.rotation = Quaternion.identity;

            gameManager.CameraFollow.SwitchTarget(robot2);
            gameManager.InputController.SwitchInputTarget(robot2);
            gameManager.InputController.SetCanInput(true);

            // Lowers the bridge over half a second; the tween targets the bridge's transform
            // rather than this object.
            bridge.transform.DORotateQuaternion(Quaternion.identity, 0.5f);

            // Deactivation comes before the event, so listeners run with this panel already
            // hidden.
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
            gameManager.RobotsRelation.DecreaseRelation();
            
            bridge.transform.DORotateQuaternion(Quaternion.identity, 0.5f);
            
            gameObject.SetActive(false);
            
            onDecisionMade.Invoke();
        }

        public void FindOtherWay()
        {
            // No animation plays and the camera and input targets stay as they are; input is only
            // re-enabled for whichever robot already has it.
            gameManager.RobotsRelation.RepairRelation();
            colliderBlocker.SetActive(true);
            well.SetActive(false);
            gameManager.InputController.SetCanInput(true);
            gameObject.SetActive(false);
            onDecisionMade.Invoke();
        }
    }
}
