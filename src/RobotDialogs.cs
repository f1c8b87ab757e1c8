/*
 * Lists the dialogs a robot can start, matched by id in TriggerDialog.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BriraVo
{
    public class RobotDialogs : MonoBehaviour
    {
        public List<StoryDialogID> dialogs;
    }
}
