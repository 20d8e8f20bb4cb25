/*
 * Enumerates drop kinds: item counts, equipment categories, scrolls, tools, currencies, relics,
 * recipes and boss cores.
 */
namespace ObmeRix.Data
{
    public enum ItemDropTypes
    {
        /// <summary>
        /// Numbering is implicit from zero, so inserting a member shifts every later value.
        /// </summary>
        None,

        Item,
        ItemCount1,
        ItemCount2,
        ItemCount3,

        Rune,
        Equip,
        Weapon,
        Armor,
        Accessory,
        Consumable,
        Potion,

        RunewordScrollPage,               // 룬워드 주문서
        Awl,                              // 송곳
        ScrollOfIdentify,                 // 감정 주문서

        Gold,
        MagicStone,
        RubyKey,
        Relic,
        Recipe,
        BossCore,
    }
}
