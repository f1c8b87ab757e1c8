/*
 * Serializable data for one dialog line: text, decision flag, duration.
 */
using UnityEngine;

namespace BriraVo
{
    [System.Serializable]
    public struct DialogText
    {
        public string text;
        public bool requireDecision;
        public float duration;
    }
}
