/*
 * Holds one row of the character table. Enum and scalar columns are filled directly. List-valued
 * columns arrive as raw strings, and ParseData turns them into typed arrays and also derives the
 * key TID from Name. The constructor gives every array one default element so the fields are
 * non-null before parsing. Clone copies the parsed fields, and ContainsWearable answers equipment
 * checks from the parsed weapon lists, so ParseData must run before GetKey or ContainsWearable
 * reflect the table.
 */
using System;
using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary> 캐릭터 </summary>
    [Serializable]
    public class CharacterData : IData<int>
    {
        /// <summary> 테이블 ID </summary>
        public int TID;

        public CharacterNames Name;

        public CharacterNames Elite;

        /// <summary> 원소 타입 </summary>
        public GameElements[] Elements;

        /// <summary> 강한 피해 타입 </summary>
        public DamageTypes Property;

        /// <summary> 약한 피해 타입 </summary>
        public DamageTypes Weakness;

        /// <summary> 팀 </summary>
        public CharacterCamps Camp;

        /// <summary> 등급 </summary>
        public MonsterGrades Grade;

        /// <summary> 몬스터 종류 </summary>
        public CharacterStyles Style;

        /// <summary> 클래스 </summary>
        public CharacterClasses Class;

        /// <summary> 타입 </summary>
        public CharacterTypes Type;

        /// <summary> 착용 가능한 무기 종류 </summary>
        public ItemSubCategories[] MainWeapons;

        /// <summary> 착용 가능한 오프 핸드 무기 종류 </summary>
        public ItemSubCategories[] SubWeapons;

        /// <summary> 능력치 종류 </summary>
        public StatNames[] Stats;

        /// <summary> 능력치 수치 </summary>
        public float[] StatValues;

        /// <summary> 성장 능력치 수치 </summary>
        public float[] GrowStatValues;

        public bool IgnoreTreasureClass;

        /// <summary> 맞아도 물러서지 않는 슈퍼아머 상태인지 여부 </summary>
        public bool SuperArmor;

        /// <summary>
        /// Raw string columns from the source data; ParseData reads all of them except
        /// IgnoreEliteSkill_ into Elements, Stats, StatValues, GrowStatValues, MainWeapons and
        /// SubWeapons, and Clone does not copy any of them.
        /// </summary>
        public string Element_;
        public string StatName_;
        public string StatValue_;
        public string GrowStatValue_;
        public string IgnoreEliteSkill_;
        public string MainWeapon_;
        public string SubWeapon_;

        public CharacterData()
        {
            Elements = new GameElements[1];
            Stats = new StatNames[1];
            StatValues = new float[1];
            GrowStatValues = new float[1];
            MainWeapons = new ItemSubCategories[1];
            SubWeapons = new ItemSubCategories[1];
        }

        #region Interface Methods

        public int GetKey()
        {
            return TID;
        }

        public void ParseData()
        {
            // The key is derived from the Name enum through BitConvert.Enum32ToInt, so any TID
            // loaded before parsing is replaced and two rows with the same Name end up with the
            // same key.
            TID = BitConvert.Enum32ToInt(Name);

            // Each string column is converted with a one-element array of the default value as the
            // second argument, the same shape the constructor creates.
            Elements = DataConverter.ToEnumArray(Element_, new GameElements[1]);
            Stats = DataConverter.ToEnumArray(StatName_, new StatNames[1]);
            StatValues = DataConverter.ToFloatArray(StatValue_, new[] { 0f });
            GrowStatValues = DataConverter.ToFloatArray(GrowStatValue_, new[] { 0f });
            MainWeapons = DataConverter.ToEnumArray(MainWeapon_, new ItemSubCategories[1]);
            SubWeapons = DataConverter.ToEnumArray(SubWeapon_, new ItemSubCategories[1]);
        }

        public void OnLoadData()
        {
        }
        #endregion Interface Methods

        public CharacterData Clone()
        {
            // Arrays are reference types, so the clone shares the same array instances as this
            // object and writing an element through either changes both; the raw string columns
            // are left unset.
            CharacterData newData = new CharacterData
            {
                TID = TID,
                Name = Name,
                Elite = Elite,
                Elements = Elements,
                Property = Property,
                Weakness = Weakness,
                Camp = Camp,
                Grade = Grade,
                Style = Style,
                Class = Class,
                Type = Type,
                Stats = Stats,
                StatValues = StatValues,
                GrowStatValues = GrowStatValues,
                IgnoreTreasureClass = IgnoreTreasureClass,
                SuperArmor = SuperArmor,
                MainWeapons = MainWeapons,
                SubWeapons = SubWeapons,
            };
            return newData;
        }

        /// <summary>
        /// Weapons checks MainWeapons, OffHand checks SubWeapons, and any other slot type is always
        /// allowed. Within the chosen list, the first entry that is None or equals itemSubCategory
        /// returns true. For example, a list of two categories where neither is None nor the
        /// requested one runs the loop out and returns false, as an empty list does.
        /// </summary>
        public bool ContainsWearable(EquipmentSlotTypes equipmentSlotType, ItemSubCategories itemSubCategory)
        {
            switch (equipmentSlotType)
            {
                case EquipmentSlotTypes.Weapons:
                    {
                        for (int i = 0; i < MainWeapons.Length; i++)
                        {
                            if (MainWeapons[i] == ItemSubCategories.None)
                            {
                                // MainWeapons에 None이 있으면 모든 무기 착용 가능
                                return true;
                            }

                            if (MainWeapons[i] == itemSubCategory)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                case EquipmentSlotTypes.OffHand:
                    {
                        for (int i = 0; i < SubWeapons.Length; i++)
                        {
                            if (SubWeapons[i] == ItemSubCategories.None)
                            {
                                // SubWeapons에 None이 있으면 모든 무기 착용 가능
                                return true;
                            }

                            if (SubWeapons[i] == itemSubCategory)
                            {
                                return true;
                            }
                        }
                    }
                    break;
                default:
                    return true;
            }

            return false;
        }
    }
}
