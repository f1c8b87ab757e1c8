/*
 * Records its own pose at Start. When an object on the Player layer enters its trigger, it becomes
 * that object's last checkpoint, and CheckpointSystem later copies pos, rot and scale back onto
 * the player.
 */
using UnityEngine;

namespace BriraVo.InteractiveObjects
{
    public class Checkpoint : MonoBehaviour
    {
        [HideInInspector] public Vector3 pos;
        [HideInInspector] public Quaternion rot;
        [HideInInspector] public Vector3 scale;
        
        private void Start()
        {
            pos = transform.position;
            rot = transform.rotation;
            scale = transform.localScale;
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                // The entering collider's object must carry a CheckpointSystem component.
                other.GetComponent<CheckpointSystem>().SetCheckpoint(this);
            }
        }
    }
}
