/*
 * Fires an animator trigger by hashed parameter id; ClimbingTrigger uses it to start the Climb
 * animation.
 */
using UnityEngine;

namespace BriraVo
{
    public class TriggerAnimation : MonoBehaviour
    {
        [SerializeField] private Animator anim;

        public void Play(int animationHash)
        {
            anim.SetTrigger(animationHash);
        }
    }
}
