/*
 * Rock whose kill trigger is armed by KamienSpawner and switched off by its own first physical
 * collision, so it stops being deadly once it lands.
 */
using UnityEngine;

namespace BriraVo
{
    public class KillerKamien : MonoBehaviour
    {
        public Rigidbody2D rb;
        [SerializeField] private Collider2D trigger;
        
        public void EnableKillingTrigger() => trigger.enabled = true;

        public void DisableKillingTrigger() => trigger.enabled = false;

        private void OnCollisionEnter2D(Collision2D other)
        {
            DisableKillingTrigger();
        }
    }
}
