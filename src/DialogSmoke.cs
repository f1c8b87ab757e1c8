/*
 * Shows speech-bubble text with a smoke sprite and keeps it attached to a target. SetFollowTarget
 * stores the target and offset, and FixedUpdate places the bubble at the target position minus the
 * offset. SetText switches the sprite and the text object together: an empty string hides both,
 * and any other text shows both.
 */
using TMPro;
using UnityEngine;

namespace BriraVo
{
    public class DialogSmoke : MonoBehaviour
    {
        [SerializeField] private TextMeshPro textMesh;
        [SerializeField] private SpriteRenderer smoke;
        private GameObject target;
        private Vector3 offset;

        private void FixedUpdate()
        {
            if (target == null) return;

            // The offset is subtracted, so an offset of (0, -1, 0) puts the bubble one unit above
            // the target.
            transform.position = target.transform.position - offset;
        }

        public void SetText(string text, bool flipX)
        {
            // The enabled checks mean visibility changes only when the text goes between empty and
            // non-empty.
            if (text == "" && smoke.enabled)
            {
                smoke.enabled = false;
                textMesh.gameObject.SetActive(false);
            }
            else if (text != "" && !smoke.enabled)
            {
                smoke.enabled = true;
                textMesh.gameObject.SetActive(true);
            }

            textMesh.text = text;
            smoke.flipX = flipX;
        }

        public void SetFollowTarget(GameObject target, Vector3 offset)
        {
            this.target = target;
            this.offset = offset;
        }
    }
}
