/*
 * Defines one drop-table row per drop spawner and turns its chance columns into random drop
 * decisions. ParseData must run first, because it derives TID from Name and builds EquipmentSlots
 * from the raw EquipmentSlot_ string. The methods then make separate rolls. GetEquipmentSpawnCount
 * picks how many equipment items drop. DetermineSpawn decides whether one drop type appears.
 * DetermineGrade picks a grade, and GetMultiplier supplies the scale for gold and magic stone.
 * Each roll takes a single value from TSRandomEx.GetFloatValue, compares it against a running sum
 * of this row's columns and logs the outcome under LogTags.ItemDrop.
 */
using System;
using System.Text;
using ObmeRix.Data;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using BeldeRen;
using Sirenix.OdinInspector;

namespace ObmeRix.Data
{
    [Serializable]
    public class DropItemData : IData<int>
    {
        /// <summary>
        /// Not read from the table as a key. ParseData overwrites it from Name, so GetKey is only
        /// meaningful after ParseData has run.
        /// </summary>
        public int TID;

        public DropSpawnerNames Name;

        // 획득할 수 있는 장비 아이템
        public float ItemCount3;
        /// <summary>
        /// ItemCount3, ItemCount2 and ItemCount1 are summed in that order by
        /// GetEquipmentSpawnCount, so each acts as the width of one band rather than as an
        /// independent chance.
        /// </summary>
        public float ItemCount2;
        public float ItemCount1;

        /// <summary>
        /// Per-drop-type chances that DetermineSpawn adds to any correction before comparing them
        /// with one roll.
        /// </summary>
        public float Equip;
        public float Potion;
        public float Gold;
        public float MagicStone;
        public float RubyKey;
        public float Recipe;
        public float BossCore;

        /// <summary>
        /// Returned by GetMultiplier for Gold and MagicStone. Every other drop type gets 1.
        /// </summary>
        public float GoldMultiplier;
        public float MagicStoneMultiplier;

        /// <summary>
        /// Grade weights that FindGradeChance maps to grades and both DetermineGrade overloads
        /// accumulate into a running sum.
        /// </summary>
        public float Normal;
        public float Magic;
        public float Rare;
        public float Legendary;

        public EquipmentSlotTypes[] EquipmentSlots;
        /// <summary>
        /// Raw text form of EquipmentSlots, turned into the array by ParseData.
        /// </summary>
        public string EquipmentSlot_;

        public DropItemData()
        {
            // Starts EquipmentSlots as a one-element array so the field is not null before
            // ParseData replaces it.
            EquipmentSlots = new EquipmentSlotTypes[1];
        }

        public int GetKey() => TID;

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(Name);

            // The one-element array passed as the second argument has the same shape the
            // constructor sets up.
            EquipmentSlots = DataConverter.ToEnumArray(EquipmentSlot_, new EquipmentSlotTypes[1]);
        }

        public void OnLoadData()
        {
        }

        /// <summary>
        /// Copies every typed field. EquipmentSlots is assigned by reference, so the clone and the
        /// original share one array.
        /// </summary>
        public DropItemData Clone()
        {
            return new DropItemData()
            {
                TID = TID,
                Name = Name,
                ItemCount3 = ItemCount3,
                ItemCount2 = ItemCount2,
                ItemCount1 = ItemCount1,
                Equip = Equip,
                Potion = Potion,
                Gold = Gold,
                MagicStone = MagicStone,
                RubyKey = RubyKey,
                Recipe = Recipe,
                BossCore = BossCore,
                GoldMultiplier = GoldMultiplier,
                MagicStoneMultiplier = MagicStoneMultiplier,
                Normal = Normal,
                Magic = Magic,
                Rare = Rare,
                Legendary = Legendary,
                EquipmentSlots = EquipmentSlots,
            };
        }

        /// <summary>
        /// Draws one roll and checks it against growing sums: first ItemCount3, then ItemCount3 +
        /// ItemCount2, then all three. For example, with 0.1, 0.2 and 0.5, a roll of 0.25 misses
        /// 0.1 but falls under 0.3 and returns 2. A roll of 0.9 passes all three sums (up to 0.8)
        /// and returns 0.
        /// </summary>
        public int GetEquipmentSpawnCount()
        {
            float random = TSRandomEx.GetFloatValue();

            float percentage = 0;
            percentage += ItemCount3;
            if (random < percentage)
            {
                Log.Info(LogTags.ItemDrop, "장비 아이템을 3개 드롭합니다. 확률: {0}", percentage.GetPercentString());
                return 3;
            }

            percentage += ItemCount2;
            if (random < percentage)
            {
                Log.Info(LogTags.ItemDrop, "장비 아이템을 2개 드롭합니다. 확률: {0}", percentage.GetPercentString());
                return 2;
            }

            percentage += ItemCount1;
            if (random < percentage)
            {
                Log.Info(LogTags.ItemDrop, "장비 아이템을 1개 드롭합니다. 확률: {0}", percentage.GetPercentString());
                return 1;
            }

            // Reached only when the roll is at or above the full sum of the three counts. The
            // warning logs both the roll and that sum.
            Log.Warning(LogTags.ItemDrop, "장비 아이템을 드롭할 수 없습니다. 확률: {0}/{1}", random.GetPercentString(), percentage.GetPercentString());

            return 0;
        }

        /// <summary>
        /// Builds one chance for dropType from an optional correction plus this row's column for
        /// that type, then makes a single roll. A null correction simply adds nothing.
        /// </summary>
        public bool DetermineSpawn(ItemDropTypes dropType, DropChanceCorrection dropChanceCorrection)
        {
            float percentage = 0;

            if (dropChanceCorrection != null)
            {
                float correctionPercentage = dropChanceCorrection.GetIncreaseChance(dropType);
                percentage += correctionPercentage;
            }

            switch (dropType)
            {
                case ItemDropTypes.Equip:
                    percentage += Equip;
                    break;
                case ItemDropTypes.Potion:
                    percentage += Potion;
                    break;
                case ItemDropTypes.Gold:
                    percentage += Gold;
                    break;
                case ItemDropTypes.MagicStone:
                    percentage += MagicStone;
                    break;
                case ItemDropTypes.RubyKey:
                    percentage += RubyKey;
                    break;
                case ItemDropTypes.Recipe:
                    percentage += Recipe;
                    break;
                case ItemDropTypes.BossCore:
                    percentage += BossCore;
                    break;
                // These four types, and any value not listed in the switch, have no column here.
                // Their chance comes only from the correction, so with a null correction it stays
                // 0.
                case ItemDropTypes.RunewordScrollPage:
                    break;
                case ItemDropTypes.Awl:
                    break;
                case ItemDropTypes.ScrollOfIdentify:
                    break;
                case ItemDropTypes.Relic:
                    break;
            }

            // The roll must be strictly below the combined chance, so a combined chance of 0 never
            // returns true.
            if (TSRandomEx.GetFloatValue() < percentage)
            {
                Log.Info(LogTags.ItemDrop, "{0} 아이템을 드롭합니다. 확률: {1}", dropType, percentage.GetPercentString());
                return true;
            }

            Log.Warning(LogTags.ItemDrop, "{0} 아이템을 드롭할 수 없습니다. 확률: {1}", dropType, percentage.GetPercentString());

            return false;
        }

        /// <summary>
        /// Maps Legendary, Rare, Magic and Normal to their columns. Any other grade, such as one
        /// with no column, contributes 0 to the running sum.
        /// </summary>
        private float FindGradeChance(GradeNames gradeName)
        {
            switch (gradeName)
            {
                case GradeNames.Legendary:
                    return Legendary;
                case GradeNames.Rare:
                    return Rare;
                case GradeNames.Magic:
                    return Magic;
                case GradeNames.Normal:
                    return Normal;
            }
            return 0f;
        }

        /// <summary>
        /// Rolls once and walks the grades, adding each grade's weight to a running sum until the
        /// roll falls below it. The walk order decides which grade owns the lowest band of rolls.
        /// </summary>
        public GradeNames DetermineGrade()
        {
            float random = TSRandomEx.GetFloatValue();

            float percentage = 0;

            GradeNames[] trueValues = TSEnumEx.GetValues<GradeNames>();
            // Walks the array from TSEnumEx.GetValues from its end back to index 0. For example,
            // if the walk meets Legendary 0.05 and then Rare 0.15, a roll of 0.12 misses 0.05,
            // falls under 0.20 and returns Rare.
            for (int i = trueValues.Length - 1; i >= 0; i--)
            {
                percentage += FindGradeChance(trueValues[i]);
                if (random < percentage)
                {
                    Log.Info(LogTags.ItemDrop,
                        "{0} 등급 아이템을 드롭합니다. 확률: {1}",
                        StringGetter.GetString(trueValues[i]),
                        percentage.GetPercentString());
                    return trueValues[i];
                }
            }

            // Reached when the roll is at or above the sum of all grade weights. Callers then
            // receive GradeNames.None instead of a grade.
            Log.Warning(LogTags.ItemDrop, "등급을 선택할 수 없습니다.");
            return GradeNames.None;
        }

        /// <summary>
        /// Same walk as the overload without a correction, but each grade's band is widened by the
        /// correction. correction is used without a null check, so it must not be null here.
        /// </summary>
        public GradeNames DetermineGrade(DropChanceCorrection correction)
        {
            float random = TSRandomEx.GetFloatValue();

            float percentage = 0;

            GradeNames[] trueValues = TSEnumEx.GetValues<GradeNames>();
            for (int i = trueValues.Length - 1; i >= 0; i--)
            {
                // Both the table weight and the correction go into the running sum, so raising one
                // grade's chance also shifts the bands of every grade checked after it.
                percentage += FindGradeChance(trueValues[i]) + correction.GetIncreaseChance(trueValues[i]);
                if (random < percentage)
                {
                    Log.Info(LogTags.ItemDrop,
                        "{0} 등급 아이템을 드롭합니다. 확률: {1}",
                        StringGetter.GetString(trueValues[i]),
                        percentage.GetPercentString());
                    return trueValues[i];
                }
            }

            Log.Warning(LogTags.ItemDrop, "등급을 선택할 수 없습니다.");
            return GradeNames.None;
        }

        /// <summary>
        /// Defaults to 1, so a caller that multiplies an amount by this value leaves every type
        /// except Gold and MagicStone unchanged.
        /// </summary>
        public float GetMultiplier(ItemDropTypes dropType)
        {
            switch (dropType)
            {
                case ItemDropTypes.Gold:
                    return GoldMultiplier;

                case ItemDropTypes.MagicStone:
                    return MagicStoneMultiplier;
            }
            return 1f;
        }
    }
}
