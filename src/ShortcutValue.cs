/*
 * Serializable so Unity can store it; Space adds an inspector gap before TextString.
 */
using UnityEngine;

namespace ObmeRix
{
    [System.Serializable]
    public struct ShortcutValue
    {
        public ActionNames Name;
        public string NameString;

        [Space]
        public string TextString;
    }
}
