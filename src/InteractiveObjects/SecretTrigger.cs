/*
 * The first time the player enters the trigger, fades every listed sprite to a target alpha over a
 * set time.
 */
using UnityEngine;
using DG.Tweening;

namespace BriraVo.InteractiveObjects
{
    public class SecretTrigger : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer[] unleashSpriteRenderers;
        [SerializeField] private float unleashTime;
        [SerializeField] private float targetAlhpa;
        private bool unleashed;
        private void OnTriggerEnter2D(Collider2D other)
        {
            if (unleashed) return;
            if(other.gameObject.layer == LayerMask.NameToLayer("Player"))
            {
                foreach (var spriteRenderer in unleashSpriteRenderers)
                {
                    // Tweens only the alpha from the color's current value; each renderer gets its
                    // own tween, all running at once.
                    DOTween.ToAlpha(() => spriteRenderer.color, (value) => spriteRenderer.color = value, targetAlhpa, unleashTime);
                }
                unleashed = true;
            }
        }
    }
}
