/*
 * On the first player contact, tweens the bridge to identity rotation over half a second and
 * teleports bridgeRobot to teleportTransform. From then on it moves bridgeRobot right on every
 * physics step.
 */
using DG.Tweening;
using UnityEngine;

namespace BriraVo
{
    public class LowerBridgeTtrigger : MonoBehaviour
    {
        [SerializeField]
        GameObject bridge;
        [SerializeField]
        Movement bridgeRobot;
        
        [SerializeField]
        Transform teleportTransform;

        bool played;
        void FixedUpdate()
        {
            if (played)
                bridgeRobot.Move(Vector2.right.normalized);
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            if (played)
                return;

            // Only colliders on the layer named Player start it.
            if (other.gameObject.layer != LayerMask.NameToLayer("Player"))
                return;

            bridge.transform.DORotateQuaternion(Quaternion.identity, 0.5f);
            bridgeRobot.transform.position = teleportTransform.position;
            played = true;
        }
    }
}
