/*
 * Holds a slot range whose bounds default to 0 and 29.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UISlotNumber
    {
        public int MinSlot = 0;
        public int MaxSlot = 29;
    }
}
