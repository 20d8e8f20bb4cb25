/*
 * Holds a slot range, with MinSlot defaulting to 0 and MaxSlot to 4.
 */
namespace ObmeRix.UserInterface
{
    public class UIRelicSlotNumber
    {
        public int MinSlot;
        public int MaxSlot = 4;
    }
}
