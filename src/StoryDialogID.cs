/*
 * Pairs a story dialog id with the DialogController it starts.
 */
using System;

namespace BriraVo
{
    [Serializable]
    public class StoryDialogID
    {
        public int id;
        public DialogController trigger1;
    }
}
