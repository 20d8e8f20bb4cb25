/*
 * Rune slot field that only adds two image references, a jewel icon and a pattern icon, to the
 * base rune slot behaviour.
 */
using Sirenix.OdinInspector;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIUniqueRuneSlotField : UIRuneSlotField
    {
        [TitleGroup("# Reference")]
        public XImage JewelIcon;
        public XImage PatternIcon;
    }
}
