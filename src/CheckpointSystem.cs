/*
 * Holds the last checkpoint reached by this object and can snap its transform back to the pose
 * that checkpoint stored; Checkpoint triggers set it and KillerTrigger calls the move.
 */
using BriraVo.InteractiveObjects;
using UnityEngine;

namespace BriraVo
{
    public class CheckpointSystem : MonoBehaviour
    {
        [SerializeField] private Checkpoint lastCheckPoint;

        public Checkpoint LastCheckPoint => lastCheckPoint;
    
        public void SetCheckpoint(Checkpoint newCheckpoint)
        {
            lastCheckPoint = newCheckpoint;
        }

        public void MoveToLastCheckpoint()
        {
            // lastCheckPoint must already be assigned, either in the inspector or by a Checkpoint
            // trigger.
            transform.position = lastCheckPoint.pos;
            transform.rotation = lastCheckPoint.rot;
            transform.localScale = lastCheckPoint.scale;
        }
    }
}
