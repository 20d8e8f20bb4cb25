namespace ObmeRix
{
    /// <summary>
    /// Select indices of the inventory slots that gamepad focus is sent to by name. The values are
    /// UIPopupSelectController indices: the equipment slots take the numbers of
    /// EquipmentSlotTypes, so the sub (off-hand) slot is 2.
    /// </summary>
    public enum ItemSlotIdNames
    {
        Item_Sub = 2,   // 보조 손 장비 슬롯
    }
}
