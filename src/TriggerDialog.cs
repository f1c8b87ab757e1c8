/*
 * Starts, at most once, the dialog from the entering player's RobotDialogs list whose id matches
 * storyDialogID, passing the player as the starting robot. For id 1 it also reloads the active
 * scene four seconds later through a DOTween sequence.
 */
using UnityEngine;
using UnityEngine.Events;

using Zenject;
using UnityEngine.SceneManagement;
using DG.Tweening;

namespace BriraVo
{
    public class TriggerDialog : MonoBehaviour
    {
        [SerializeField]
        int storyDialogID;

        bool played;

        void OnTriggerEnter2D(Collider2D other)
        {
            if (played)
                return;

            if (other.gameObject.layer != LayerMask.NameToLayer("Player"))
                return;

            // Any Player-layer collider must carry RobotDialogs for this lookup. With no matching
            // id, played stays false, so a later entry can start the dialog.
            foreach (var dialog in other.GetComponent<RobotDialogs>().dialogs)
            {
                if (dialog.id == storyDialogID)
                {
                    dialog.trigger1.StartDialog(other.gameObject);
                    played = true;
                    if (storyDialogID == 1)
                    {
                        var sequence = DOTween.Sequence();
                        sequence.AppendInterval(4).AppendCallback(() =>
                        {
                            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                        });
                        sequence.Play();
                    }

                    break;
                }
            }
        }
    }
}
