/*
 * Serializable holder for a list of shortcut values that starts empty, not null.
 */
using System.Collections.Generic;


namespace ObmeRix
{
    [System.Serializable]
    public class ShortcutData
    {
        public List<ShortcutValue> ShortcutValues = new List<ShortcutValue>();
    }
}
