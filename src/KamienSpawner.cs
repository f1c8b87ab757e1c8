/*
 * Loops a falling-rock hazard forever. After startDelay, each cycle shakes the rock in place and
 * turns on its Rigidbody2D simulation so it falls. It lets the rock lie for lieTime, then switches
 * physics off, restores the pose captured at Start and re-arms its killing trigger. It waits
 * cycleTime before repeating.
 */
using DG.Tweening;
using UnityEngine;

namespace BriraVo
{
    public class KamienSpawner : MonoBehaviour
    {
        [SerializeField] private KillerKamien killerKamien;
        [SerializeField] private float shakeTime = 0.5f;
        [SerializeField] private float shakeStrength = 1f;
        [SerializeField] private float lieTime;
        [SerializeField] private float cycleTime;
        [SerializeField] private float startDelay;
        private Vector3 startPos;
        private Quaternion startRot;

        private void Start()
        {
            // The pose is captured before the sequence starts, while the rock is still at its
            // resting spot.
            startPos = killerKamien.transform.position;
            startRot = killerKamien.transform.rotation;

            Sequence s = DOTween.Sequence();
            s.Append(killerKamien.transform.DOShakePosition(shakeTime, shakeStrength, 10, 90, false, true));
            s.AppendCallback(() => killerKamien.rb.simulated = true);
            s.AppendInterval(lieTime);
            s.AppendCallback(() =>
            {
                killerKamien.rb.simulated = false;
                killerKamien.transform.position = startPos;
                killerKamien.transform.rotation = startRot;
                // Re-arming is needed because KillerKamien switches its trigger off on its first
                // collision.
                killerKamien.EnableKillingTrigger();
            });
            s.AppendInterval(cycleTime);
            // A loop count of -1 tells DOTween to restart the sequence indefinitely.
            s.SetLoops(-1, LoopType.Restart);
            s.SetDelay(startDelay);
            s.Play();
        }
    }
}
