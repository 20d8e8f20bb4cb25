/*
 * Holds a set of boolean flags for each equipment subcategory, keyed by the subcategory. ParseData
 * turns Name into TID, so lookups through GetKey need parsing first. Clone copies every field, and
 * all of them are value types.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class OptionCategoryData : IData<int>
    {
        public int TID;

        public ItemSubCategories Name;

        /// <summary>
        /// Each flag is stored as read from the table. This class does not combine or interpret
        /// them.
        /// </summary>
        public bool RegularOffensive;
        public bool RegularDefensive;
        public bool ResourceGeneration;
        public bool Miscellaneous;
        public bool Movement;

        public bool ElementalAttack;
        public bool MajorAttack;
        public bool AttackSpeed;
        public bool CriticalDamage;
        public bool CriticalChance;

        public int GetKey() => TID;

        public OptionCategoryData()
        {
        }

        public void ParseData()
        {
            // The key is the subcategory's enum value, so there is at most one row per subcategory
            // in a keyed collection.
            TID = BitConvert.Enum32ToInt(Name);
        }

        public void OnLoadData()
        {
        }

        public OptionCategoryData Clone()
        {
            return new OptionCategoryData()
            {
                TID = TID,
                Name = Name,
                RegularOffensive = RegularOffensive,
                RegularDefensive = RegularDefensive,
                ResourceGeneration = ResourceGeneration,
                Miscellaneous = Miscellaneous,
                Movement = Movement,
                ElementalAttack = ElementalAttack,
                MajorAttack = MajorAttack,
                AttackSpeed = AttackSpeed,
                CriticalDamage = CriticalDamage,
                CriticalChance = CriticalChance,
            };
        }
    }
}
