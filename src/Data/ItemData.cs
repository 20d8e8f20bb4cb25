/*
 * Describes an item row. ParseData derives TID from Name and parses three raw strings into the
 * equipment-slot, wearable-character and grade arrays. The Contains methods answer membership
 * questions against those arrays, and OnLoadData logs the item's single stat, so ParseData is
 * expected to run before any of them.
 */
using System;
using System.Linq;
using System.Text;
using ObmeRix.Data;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Sirenix.OdinInspector;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class ItemData : IData<int>
    {
        public int TID;
        public ItemNames Name;
        public ItemTypes Type;
        public int Level;

        public ItemCategories Category;
        public ItemSubCategories SubCategory;

        /// <summary>
        /// Filled from EquipmentSlotTypes_ by ParseData. The field shares its name with its enum
        /// type, so inside this class EquipmentSlotTypes refers to the field.
        /// </summary>
        public EquipmentSlotTypes[] EquipmentSlotTypes;
        public bool IsBothHands;

        /// <summary>
        /// A None entry in this array means any character may wear the item. See ContainsWearable.
        /// </summary>
        public CharacterNames[] Wearable;

        public GradeNames[] Grades;

        public StatNames TypeByStat;
        public float TypebyStatValue;

        // 전체창고와 상점에는 1개만 존재하는 아이템인가
        public bool IsOnlyOne;

        // 캐릭터의 사망 시 잃게 되는가
        public bool IsLostOnDeath;

        public bool IsBlock;

        public CurrencyNames Currency;
        public int Price;

        /// <summary>
        /// Raw text columns for the three arrays, parsed only in ParseData. Editing them after
        /// parsing has no effect until ParseData runs again.
        /// </summary>
        public string EquipmentSlotTypes_;
        public string Wearable_;
        public string Grades_;

        /// <summary>
        /// Starts all three arrays with one element so the Contains methods can loop before
        /// ParseData replaces them.
        /// </summary>
        public ItemData()
        {
            Wearable = new CharacterNames[1];
            Grades = new GradeNames[1];
            EquipmentSlotTypes = new EquipmentSlotTypes[1];
        }

        public int GetKey() => TID;

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(Name);

            Wearable = DataConverter.ToEnumArray(Wearable_, new CharacterNames[1]);
            Grades = DataConverter.ToEnumArray(Grades_, new GradeNames[1]);
            EquipmentSlotTypes = DataConverter.ToEnumArray(EquipmentSlotTypes_, new EquipmentSlotTypes[1]);
        }

        public void OnLoadData()
        {
            TSStatEx.LogStat(StringGetter.GetString(Name), TypeByStat, TypebyStatValue);
        }

        /// <summary>
        /// Linear scan that returns true on the first equal entry, and false for an array with no
        /// match.
        /// </summary>
        public bool ContainsGrade(GradeNames gradeName)
        {
            for (int i = 0; i < Grades.Length; i++)
            {
                if (Grades[i] == gradeName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Any None entry makes every character match, even when other entries list specific
        /// characters. Otherwise, the given character must appear in the array.
        /// </summary>
        public bool ContainsWearable(CharacterNames characterName)
        {
            for (int i = 0; i < Wearable.Length; i++)
            {
                if (Wearable[i] == CharacterNames.None)
                {
                    return true; // Any 캐릭터가 착용 가능
                }

                if (Wearable[i] == characterName)
                {
                    return true; // 해당 캐릭터가 착용 가능
                }
            }
            return false;
        }

        /// <summary>
        /// A null array yields false instead of throwing. Otherwise, it relies on LINQ Contains.
        /// </summary>
        public bool ContainsEquipmentSlot(EquipmentSlotTypes type)
        {
            if (EquipmentSlotTypes != null && EquipmentSlotTypes.Contains(type))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true if any of the given types is in this item's slots. An empty types array
        /// yields false, while types itself must not be null.
        /// </summary>
        public bool ContainsEquipmentSlot(EquipmentSlotTypes[] types)
        {
            if (EquipmentSlotTypes != null)
            {
                for (int i = 0; i < types.Length; i++)
                {
                    if (EquipmentSlotTypes.Contains(types[i]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The three arrays are shared by reference. The raw string columns are not copied.
        /// </summary>
        public ItemData Clone()
        {
            return new ItemData()
            {
                TID = TID,
                Name = Name,
                Type = Type,
                Level = Level,
                Category = Category,
                SubCategory = SubCategory,
                EquipmentSlotTypes = EquipmentSlotTypes,
                IsBothHands = IsBothHands,
                Wearable = Wearable,
                Grades = Grades,
                TypeByStat = TypeByStat,
                TypebyStatValue = TypebyStatValue,
                IsOnlyOne = IsOnlyOne,
                IsLostOnDeath = IsLostOnDeath,
                IsBlock = IsBlock,
                Currency = Currency,
                Price = Price,
            };
        }
    }
}
