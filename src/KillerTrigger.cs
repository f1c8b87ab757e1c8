/*
 * Sends any object on the Player layer that enters this trigger back to the last checkpoint held
 * by its CheckpointSystem.
 */
using UnityEngine;

namespace BriraVo
{
    
    public class KillerTrigger : MonoBehaviour
    {
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                other.GetComponent<CheckpointSystem>().MoveToLastCheckpoint();
            }
        }
    }
}
