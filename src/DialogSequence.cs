/*
 * Asset holding the ordered DialogText list that DialogController steps through by index.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BriraVo
{
    [CreateAssetMenu(fileName = "DialogSequence", menuName = "Data/DialogSequence")]
    public class DialogSequence : ScriptableObject
    {
        public List<DialogText> dialogTexts;
    }
}
