/*
 * Turns item-slot actions into global events. Engraving is refused for Normal-grade items with a
 * soliloquy message and broadcast for every other grade; assigning to the book of runes always
 * broadcasts the item.
 */
using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;

namespace ObmeRix
{
    public class UIItemSlotGlobalEventHandler
    {
        public void Engraving(VItem assignedItemInfo)
        {
            // The grade check runs before the event, so listeners of ITEM_ENGRAVING_ASSIGNED never
            // receive a Normal item from here.
            if (assignedItemInfo.Grade == GradeNames.Normal)
            {
                UIManager.Instance.SpawnSoliloquy(SoliloquyTypes.LockGradeEngraving);
                return;
            }

            GlobalEvent<VItem>.Send(GlobalEventType.ITEM_ENGRAVING_ASSIGNED, assignedItemInfo);
        }

        public void AssignedBookOfRunes(VItem assignedItemInfo)
        {
            GlobalEvent<VItem>.Send(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_ASSIGNED, assignedItemInfo);
        }
    }
}
