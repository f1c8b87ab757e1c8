/*
 * Moves the camera rig in physics steps so the target stays inside a viewport window, and drives a
 * parallax layer from the horizontal catch-up speed. Each step converts the target's world
 * position to viewport coordinates through cam. For each axis that leaves its range, it pushes
 * this object toward the target at a speed proportional to the overshoot. The x and y ranges are
 * (min, max) pairs in viewport units, where 0 to 1 spans the screen.
 */
using UnityEngine;

namespace BriraVo
{
    public class CameraFollow : MonoBehaviour
    {
        [SerializeField] private Camera cam;
        [SerializeField] private GameObject target;
        [SerializeField] private Vector2 xViewportRange;
        [SerializeField] private Vector2 yViewportRange;
        [SerializeField] private FreeParallax horizontalParallax;
        [SerializeField] private float speed;
        private Movement targetMovement;

        private void Awake()
        {
            targetMovement = target.GetComponent<Movement>();
        }

        public void SwitchTarget(GameObject newTarget)
        {
            target = newTarget;
            targetMovement = target.GetComponent<Movement>();
        }

        private void FixedUpdate()
        {
            Vector2 targetViewportPos = CalculateTargetViewportPos();
            float velocity = 0;

            if (targetViewportPos.x < xViewportRange.x)
            {
                // Speed grows with how far past the edge the target sits: with speed 2 and the
                // target at x 0.1 against a minimum of 0.3, velocity is 2 * 0.2 * 10 = 4 units per
                // second.
                velocity = speed * Mathf.Abs(xViewportRange.x - targetViewportPos.x) * 10;
                transform.position -= new Vector3(velocity * Time.fixedDeltaTime, 0);
                // The parallax speed takes the opposite sign to the camera's x motion: it is
                // positive while moving left and negative while moving right.
                horizontalParallax.Speed = velocity;
            }

            if (targetViewportPos.x > xViewportRange.y)
            {
                velocity = speed * Mathf.Abs(xViewportRange.y - targetViewportPos.x) * 10;
                transform.position += new Vector3(velocity * Time.fixedDeltaTime, 0);
                horizontalParallax.Speed = -velocity;
            }

            // Vertical catch-up uses the same formula but leaves the parallax speed untouched.
            if (targetViewportPos.y < yViewportRange.x)
            {
                velocity = speed * Mathf.Abs(yViewportRange.x - targetViewportPos.y) * 10;
                transform.position -= new Vector3(0, velocity * Time.fixedDeltaTime);
            }

            if (targetViewportPos.y > yViewportRange.y)
            {
                velocity = speed * Mathf.Abs(yViewportRange.y - targetViewportPos.y) * 10;
                transform.position += new Vector3(0, velocity * Time.fixedDeltaTime);
            }
        }

        private Vector2 CalculateTargetViewportPos()
        {
            return cam.WorldToViewportPoint(target.transform.position);
        }
    }
}
