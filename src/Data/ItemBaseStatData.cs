/*
 * Holds one integer base stat per equipment subcategory for a row keyed by TID. GetBaseStat
 * selects the field that matches a subcategory. ParseData and OnLoadData do nothing, so TID is
 * used exactly as loaded.
 */
using System;
using Sirenix.OdinInspector;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class ItemBaseStatData : IData<int>
    {
        /// <summary>
        /// Not derived in ParseData, unlike the enum-keyed tables, so the loaded value is the key.
        /// </summary>
        public int TID;

        // 도검류
        public int OneHandedSword;
        public int OneHandedAxe;
        public int Blunt;
        public int Knife;
        public int TwoHandedSword;
        public int TwoHandedAxe;

        public int Talisman;

        // 갑옷류
        public int Helmet;
        public int Armor;
        public int Gloves;
        public int Boots;
        public int Belt;

        public int Ring;
        public int Amulet;

        public int GetKey() => TID;

        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }

        /// <summary>
        /// Maps a subcategory to its field. A subcategory with no case here yields 0 rather than an
        /// error.
        /// </summary>
        public int GetBaseStat(ItemSubCategories subCategory)
        {
            switch (subCategory)
            {
                // 도검류
                case ItemSubCategories.OneHandedSword:
                    return OneHandedSword;
                case ItemSubCategories.OneHandedAxe:
                    return OneHandedAxe;
                case ItemSubCategories.Blunt:
                    return Blunt;
                case ItemSubCategories.Knife:
                    return Knife;
                case ItemSubCategories.TwoHandedSword:
                    return TwoHandedSword;
                case ItemSubCategories.TwoHandedAxe:
                    return TwoHandedAxe;

                case ItemSubCategories.Talisman:
                    return Talisman;

                // 갑옷류
                case ItemSubCategories.Helmet:
                    return Helmet;
                case ItemSubCategories.Armor:
                    return Armor;
                case ItemSubCategories.Gloves:
                    return Gloves;
                case ItemSubCategories.Boots:
                    return Boots;
                case ItemSubCategories.Belt:
                    return Belt;

                // 액세서리
                case ItemSubCategories.Ring:
                    return Ring;
                case ItemSubCategories.Amulet:
                    return Amulet;
            }
            return 0;
        }

        /// <summary>
        /// Every field is an int, so the clone is fully independent of the original.
        /// </summary>
        public ItemBaseStatData Clone()
        {
            return new ItemBaseStatData()
            {
                TID = TID,
                OneHandedSword = OneHandedSword,
                OneHandedAxe = OneHandedAxe,
                Blunt = Blunt,
                Knife = Knife,
                TwoHandedSword = TwoHandedSword,
                TwoHandedAxe = TwoHandedAxe,
                Talisman = Talisman,
                Helmet = Helmet,
                Armor = Armor,
                Gloves = Gloves,
                Boots = Boots,
                Belt = Belt,
                Ring = Ring,
                Amulet = Amulet,
            };
        }
    }
}
