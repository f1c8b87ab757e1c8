/*
 * Plays a DialogSequence as a speech bubble that follows this object, advancing on a per-text
 * timer each frame. StartDialog resets the index, places and shows the DialogSmoke at
 * dialogSmokePos and shows the first text. Update counts each text's duration down and steps to
 * the next text. A text that requires a decision stops the countdown and keeps decisionUI active
 * until MadeDecision advances the index. Moving past the last text hides the bubble and stops
 * playback.
 */
using UnityEngine;
using Zenject;

namespace BriraVo
{
    public class DialogController : MonoBehaviour
    {
        [SerializeField]
        DialogSequence dialogSequence;
        [SerializeField]
        GameObject decisionUI;
        [SerializeField]
        DialogSmoke dialogSmoke;
        [SerializeField]
        Transform dialogSmokePos;

        int currentTextIndex;
        bool isPlaying;
        float timer;
        /// <summary>
        /// True while the shown text awaits a choice; UpdateSequence then only keeps decisionUI
        /// visible and never advances by itself.
        /// </summary>
        bool haveToWaitForInteraction;

        [Inject]
        GameManager gameManager;
        public void StartDialog(GameObject go)
        {
            // The decision UI may be absent here, and only a BridgeDecision on it receives the
            // starting robot as robot1.
            if (decisionUI != null)
            {
                BridgeDecision decision = decisionUI.GetComponent<BridgeDecision>();
                if (decision)
                    decision.robot1 = go;
            }

            currentTextIndex = 0;
            isPlaying = true;
            dialogSmoke.transform.position = dialogSmokePos.position;
            dialogSmoke.transform.rotation = dialogSmokePos.rotation;
            // The follow offset is this object's position minus the anchor's, taken once when the
            // dialog starts.
            dialogSmoke.SetFollowTarget(gameObject, gameObject.transform.position - dialogSmokePos.position);
            dialogSmoke.gameObject.SetActive(true);

            // Element 0 is read without a check, so the sequence needs at least one text.
            ShowText(dialogSequence.dialogTexts[currentTextIndex]);
        }

        public void MadeDecision()
        {
            currentTextIndex++;
            if (currentTextIndex >= dialogSequence.dialogTexts.Count)
            {
                HideText();
                return;
            }
            ShowText(dialogSequence.dialogTexts[currentTextIndex]);
        }

        void Update()
        {
            UpdateSequence();
        }

        void UpdateSequence()
        {
            if (!isPlaying)
                return;

            if (haveToWaitForInteraction)
            {
                if (!decisionUI.activeInHierarchy)
                    ShowDecisions();
                return;
            }

            // A text shown with duration 2 counts down by deltaTime each frame; on the first frame
            // after the timer reaches zero or below, the next text is shown.
            if (timer <= 0)
            {
                currentTextIndex++;
                if (currentTextIndex >= dialogSequence.dialogTexts.Count)
                {
                    HideText();
                    return;
                }
                ShowText(dialogSequence.dialogTexts[currentTextIndex]);
                return;
            }
            timer -= Time.deltaTime;
        }

        void ShowText(DialogText text)
        {
            haveToWaitForInteraction = text.requireDecision;
            // A decision text leaves the timer at zero because the countdown is skipped while
            // waiting.
            timer = haveToWaitForInteraction ? 0 : text.duration;

            // The second argument is true when the anchor is mirrored along x.
            dialogSmoke.SetText(text.text, dialogSmokePos.lossyScale.x < 0);
        }

        void ShowDecisions()
        {
            if (!decisionUI.activeInHierarchy)
                decisionUI.SetActive(true);
        }

        void HideText()
        {
            // Clearing isPlaying stops UpdateSequence until the next StartDialog.
            dialogSmoke.SetText("", false);
            dialogSmoke.gameObject.SetActive(false);
            isPlaying = false;
        }
    }
}
