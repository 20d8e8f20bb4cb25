/*
 * Renames every direct child of this object to objectName followed by its position in parentheses
 * when AutoSetting runs, and does nothing if objectName is empty.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.XInspector
{
    public class ObjectNameInOrder : XBehaviour
    {
        public string objectName;

        public bool IsIndexFromZero;

        public override void AutoSetting()
        {
            if (string.IsNullOrEmpty(objectName))
            {
                return;
            }

            // With objectName "Slot", three children and IsIndexFromZero false, the names become
            // Slot (1), Slot (2) and Slot (3); with it true they start at Slot (0).
            for (int i = 0; i < transform.childCount; i++)
            {
                var child = transform.GetChild(i);

                if (IsIndexFromZero)
                {
                    child.name = string.Format("{0} ({1})", objectName, i);
                }
                else
                {
                    child.name = string.Format("{0} ({1})", objectName, i + 1);
                }
            }
        }
    }
}
