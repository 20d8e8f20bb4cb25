namespace ObmeRix
{
    /// <summary>
    /// 장비 슬롯 종류
    /// </summary>
    public enum EquipmentSlotTypes
    {
        None = 0,

        Weapons,    // 무기
        OffHand,    // 보조 손
        Helmet,     // 투구
        Armor,      // 갑옷
        Belt,       // 허리띠
        Gloves,     // 장갑
        Boots,      // 신발
        /// <summary>
        /// Ring1 is 8 and Ring2 is 9, two slot values, while EquipmentTypes has a single Rings
        /// (303).
        /// </summary>
        Ring1,      // 반지 1
        Ring2,      // 반지 2
        Amulet,     // 목걸이
    }
}
