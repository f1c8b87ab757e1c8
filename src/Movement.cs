/*
 * Moves a character along the ground under it, with one call per physics step. Move flips the
 * character by negating local x scale to face the input, raycasts down for the ground normal, and
 * turns the horizontal input to run along that slope. It then shifts the transform directly. The
 * resulting movementDirection feeds VelocityX, which LateUpdate passes to the animator.
 */
using UnityEngine;

namespace BriraVo
{
    public class Movement : MonoBehaviour
    {
        [SerializeField] private Transform groundCheckTransform;
        [SerializeField] private float groundCheckDistance = 0.1f;
        [SerializeField] private Rigidbody2D rb;
        [SerializeField] private Animator anim;
        [SerializeField] private LayerMask groundMask;
        [SerializeField] private float speed;

        private static readonly int horizontalSpeedHash = Animator.StringToHash("HorizontalSpeed");

        private bool isGrounded;
        private Vector3 movementDirection;

        /// <summary>
        /// Takes the larger of the slope-driven vertical speed and the rigidbody's vertical speed,
        /// both as magnitudes.
        /// </summary>
        public float VelocityY => Mathf.Max(Mathf.Abs(movementDirection.y) * speed, Mathf.Abs(rb.velocity.y));

        public float VelocityX => Mathf.Abs(movementDirection.x) * speed;

        public void Move(Vector2 inputVector)
        {
            float horizontalDirection = inputVector.x;

            if (horizontalDirection < 0 && transform.localScale.x > 0 ||
                horizontalDirection > 0 && transform.localScale.x < 0)
            {
                Vector3 scaleAux = transform.localScale;
                scaleAux.x = -scaleAux.x;
                transform.localScale = scaleAux;
            }


            Vector2 normal = CalculateGroundNormal();
            float angle = Vector2.Angle(Vector2.up, normal);
            // Vector2.Angle is unsigned, so the input direction picks the rotation sign. With
            // input 1 on a 30 degree slope, (1, 0) becomes about (0.87, 0.5).
            movementDirection = Quaternion.AngleAxis(horizontalDirection > 0 ? angle : -angle, Vector3.forward) *
                                new Vector2(horizontalDirection, 0);
            // When the input points the way the normal leans, the ground falls in that direction,
            // so y is mirrored downhill: (0.87, 0.5) becomes (0.87, -0.5).
            if (horizontalDirection < 0 && normal.x < 0 || horizontalDirection > 0 && normal.x > 0)
                movementDirection = Vector2.Reflect(movementDirection, Vector2.up);


            // Speed is in units per second through fixedDeltaTime, and the transform moves
            // directly rather than through rb.velocity.
            transform.position += Time.fixedDeltaTime * speed * movementDirection;
        }

        private Vector2 CalculateGroundNormal()
        {
            RaycastHit2D groundCheckHit = Physics2D.Raycast(groundCheckTransform.position, Vector2.down,
                groundCheckDistance, groundMask);
            // Trigger colliders in the ground mask don't count. A miss falls back to Vector2.up,
            // which gives a zero angle and plain horizontal motion.
            if (groundCheckHit.collider && !groundCheckHit.collider.isTrigger)
            {
                isGrounded = true;
                return groundCheckHit.normal;
            }

            isGrounded = false;
            return Vector2.up;
        }

        private void LateUpdate()
        {
            anim?.SetFloat(horizontalSpeedHash, VelocityX);
        }
    }
}
