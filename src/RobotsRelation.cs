/*
 * Keeps an integer relation score clamped to relationRange, with x as the minimum and y as the
 * maximum. The score is shown as two UI fill bars, one for negative values and one for positive
 * values. RepairRelation and DecreaseRelation step the score by one, and OnGUI refreshes the bar
 * for the current sign on each repaint event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BriraVo
{
    public class RobotsRelation : MonoBehaviour
    {
        [SerializeField] private int startingRelation;
        [SerializeField] private Vector2Int relationRange;
        [SerializeField] private Image negativeRelationImage;
        [SerializeField] private Image positiveRelationImage;
        private int currentRelation;
        public int CurrentRelation => currentRelation;
        public int MaxRelation => relationRange.y;
        public int MinRelation => relationRange.x;

        public void RepairRelation()
        {
            currentRelation++;
            // With range (-3, 3) and a score of 3, repairing steps to 4 and clamps back to 3.
            currentRelation = Mathf.Min(currentRelation, relationRange.y);
        }

        public void DecreaseRelation()
        {
            currentRelation--;
            currentRelation = Mathf.Max(currentRelation, relationRange.x);
        }

        private void Start()
        {
            currentRelation = startingRelation;
            // Only the bar of the start value's sign is filled; the other starts empty.
            negativeRelationImage.fillAmount = (float) Mathf.Abs(Mathf.Min(currentRelation, 0)) / Mathf.Abs(relationRange.x);
            // Example: a start of -2 with range (-3, 3) fills the negative bar to 2/3 and the
            // positive bar to 0.
            positiveRelationImage.fillAmount = (float) Mathf.Max(currentRelation, 0) / Mathf.Abs(relationRange.y);
        }

        private void OnGUI()
        {
            if (Event.current.type != EventType.Repaint) return;
            // Only the bar for the current sign is updated. Since the score moves one step at a
            // time, it passes through zero between signs, and the zero branch empties both bars.
            if (currentRelation > 0)
            {
                // With range (-4, 4), a score of 3 fills 3/4 = 0.75.
                positiveRelationImage.fillAmount = (float) Mathf.Abs(currentRelation) / Mathf.Abs(relationRange.y);
            }
            else if (currentRelation < 0)
            {
                negativeRelationImage.fillAmount = (float) Mathf.Abs(currentRelation) / Mathf.Abs(relationRange.x);
            }
            else
            {
                negativeRelationImage.fillAmount = 0;
                positiveRelationImage.fillAmount = 0;
            }
        }
    }
}
