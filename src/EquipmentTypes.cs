/*
 * Sorts equipment kinds into numeric bands by hundreds: weapons from 100, worn armor from 200,
 * accessories from 300.
 */
namespace ObmeRix
{
    public enum EquipmentTypes
    {
        None = 0,

        /// <summary>
        /// Integer division by 100 gives 1, 2 or 3 for the three bands, e.g. Swords 113 / 100 = 1.
        /// </summary>
        Weapons = 100,
        Axes = 101,
        Bows = 102,
        Crossbows = 103,
        Daggers = 104,
        Javelins = 105,
        Maces = 106,
        Clubs = 107,
        Hammers = 108,
        Polearms = 109,
        Scepters = 110,
        Spears = 111,
        Staves = 112,
        Swords = 113,
        ThrowingAxe = 114,
        ThrowingKnife = 115,
        Wands = 116,
        Orbs = 117,
        Shields = 118,

        Armors = 200,
        Belts = 201,
        Boots = 202,
        Circlets = 203,
        Gloves = 204,
        Helms = 205,

        Amulets = 300,
        Charms = 301,
        Jewels = 302,
        Rings = 303,
        Necklaces = 304,
    }
}
