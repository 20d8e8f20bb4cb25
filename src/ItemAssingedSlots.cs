/*
 * Slots by position: BagSlot 1 to StorageSlot 5, then Player 6.
 */
namespace ObmeRix
{
    public enum ItemAssingedSlots
    {
        None,

        BagSlot,
        EquipmentSlot,
        EquipRelicSlot,
        StoreSlot,
        StorageSlot,

        Player,
    }
}
