/*
 * Builds and holds the stat options of an item or relic as one Stats list, with each entry tagged
 * Base, ByType or Sub. SetBaseStat rebuilds the list from item data, adding base stats before the
 * by-type stat. It then overwrites the base entries with the level's base value, whole when there
 * is one base stat and divided when there are several. SetupSubOptions and ChangeSubOption later
 * add or replace Sub entries, and SetRelicOption adds a relic's base stats. AddStat is the shared
 * entry point that rejects a second entry with the same stat name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix
{
    [Serializable]
    public class VItemOptions
    {
        /// <summary>
        /// 아이템 옵션(능력치) 목록
        /// </summary>
        public List<ItemOption> Stats = new List<ItemOption>();

        public int EngravingIndexIndex = -1;
        /// <summary>
        /// Incremented by SetEngravingCount. No other code here changes it.
        /// </summary>
        public int EngravingCount;

        /// <summary>
        /// Forwards the load hook to every option and skips a null list.
        /// </summary>
        public void OnLoadGameData()
        {
            if (Stats != null)
            {
                for (int i = 0; i < Stats.Count; i++)
                {
                    Stats[i].OnLoadGameData();
                }
            }
        }

        /// <summary>
        /// 아이템 기본 옵션(능력치) 설정
        /// </summary>
        public void SetBaseStat(VItem itemInfo, CharacterNames ownerName)
        {
            // Clears and refills Stats first, so any earlier options, Sub ones included, are
            // discarded.
            SetupItemOptionStats(itemInfo, ownerName);

            // The number of Base entries decides whether the level's base value is used whole or
            // divided. With zero Base entries, Stats is left as built.
            int baseStatsCount = GetCountBaseStat();
            if (baseStatsCount == 1)
            {
                SetSingleBaseStat(itemInfo);
            }
            else if (baseStatsCount > 1)
            {
                SetMultipleBaseStats(itemInfo);
            }
        }

        private int GetCountBaseStat()
        {
            int statCount = 0;
            for (int i = 0; i < Stats.Count; i++)
            {
                if (Stats[i].Type == ItemOptionTypes.Base)
                {
                    statCount++;
                }
            }
            return statCount;
        }

        /// <summary>
        /// Relies on the single base entry being Stats[0]. This holds because SetupItemOptionStats
        /// adds base stats before the by-type stat. Value and DefulatValue both take the base
        /// value.
        /// </summary>
        private void SetSingleBaseStat(VItem itemInfo)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            ItemBaseStatData itemBaseStat = JsonDataManager.FindItemBaseStatDataClone(itemInfo.Level);

            int baseStatValue = itemBaseStat.GetBaseStat(itemData.SubCategory);
            Stats[0].Value = baseStatValue;
            Stats[0].DefulatValue = baseStatValue;

            LogBaseStatInfo(Stats[0]);
        }

        /// <summary>
        /// Writes the parts from GetDivideBaseValue into Stats in order from index 0, so they land
        /// on the leading Base entries. With two base stats, for example, Stats[0] and Stats[1]
        /// receive the two parts.
        /// </summary>
        private void SetMultipleBaseStats(VItem itemInfo)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            ItemBaseStatData itemBaseStat = JsonDataManager.FindItemBaseStatDataClone(itemInfo.Level);

            int baseStatValue = itemBaseStat.GetBaseStat(itemData.SubCategory);
            float[] divideValues = ItemValueCalculator.GetDivideBaseValue(baseStatValue);

            for (int i = 0; i < divideValues.Length; i++)
            {
                Stats[i].Value = divideValues[i];
                Stats[i].DefulatValue = divideValues[i];

                LogBaseStatInfo(Stats[i]);
            }
        }

        private void LogBaseStatInfo(ItemOption stat)
        {
            Log.Info(LogTags.Item, $"아이템의 Base 능력치를 설정합니다. {stat.Name.ToLogString()}, {ValueStringEx.GetValueString(stat.Name, stat.Value)}");
        }

        private void SetupItemOptionStats(VItem itemInfo, CharacterNames ownerName)
        {
            Stats.Clear();

            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            // Without valid item data the list stays empty, and the caller then counts no base
            // stats.
            if (!itemData.IsValid())
            {
                return;
            }

            SetupBaseStats(itemData, itemInfo.Level, ownerName);
            SetupTypeByStat(itemData);
        }

        private void SetupBaseStats(ItemData itemData, int itemLevel, CharacterNames ownerName)
        {
            int baseStatValue = GetBaseStatValue(itemData, itemLevel);
            // A base value of zero or less adds no base stats at all.
            if (baseStatValue > 0)
            {
                StatNames[] baseTypes = GetBaseStatType(itemData.SubCategory, ownerName);

                for (int i = 0; i < baseTypes.Length; i++)
                {
                    AddStat(baseTypes[i], baseStatValue, ItemOptionTypes.Base);
                }
            }
        }

        private int GetBaseStatValue(ItemData itemData, int itemLevel)
        {
            ItemBaseStatData itemBaseStat = JsonDataManager.FindItemBaseStatDataClone(itemLevel);
            return itemBaseStat.GetBaseStat(itemData.SubCategory);
        }

        private void SetupTypeByStat(ItemData itemData)
        {
            if (itemData.TypeByStat != StatNames.None)
            {
                AddStat(itemData.TypeByStat, itemData.TypebyStatValue, ItemOptionTypes.ByType);
            }
        }

        public void AddStat(StatNames statName, float value, ItemOptionTypes optionType)
        {
            // The lookup is by stat name only, so the same stat cannot appear twice even under a
            // different option type. A duplicate is logged as an error and not added.
            ItemOption option = Stats.Find((x) => x.Name == statName);
            if (option == null)
            {
                option = new ItemOption(statName, optionType, 0f, 0f, value);
                Stats.Add(option);

                Log.Info(LogTags.Item, $"아이템의 능력치({statName.ToLogString()})를 추가합니다. 능력치 수:{Stats.Count}");
            }
            else
            {
                Log.Error($"아이템의 같은 능력치({statName.ToLogString()})를 추가하려 합니다. 능력치 수:{Stats.Count}");
            }
        }

        /// <summary>
        /// Weapons and talismans give MagicAttack to MagicSwordman, PhysicalAttack to Berserker and
        /// both to any other owner. Armour pieces give Armor, and rings and amulets give one attack
        /// type picked at random. Any other subcategory gives an empty array, so it gets no base
        /// stats.
        /// </summary>
        private StatNames[] GetBaseStatType(ItemSubCategories subCategory, CharacterNames ownerName)
        {
            List<StatNames> resultStats = new List<StatNames>();

            switch (subCategory)
            {
                case ItemSubCategories.OneHandedSword:
                case ItemSubCategories.TwoHandedSword:
                case ItemSubCategories.Knife:
                case ItemSubCategories.OneHandedAxe:
                case ItemSubCategories.TwoHandedAxe:
                case ItemSubCategories.Blunt:
                case ItemSubCategories.Talisman:
                    if (ownerName == CharacterNames.MagicSwordman)
                    {
                        resultStats.Add(StatNames.MagicAttack);
                    }
                    else if (ownerName == CharacterNames.Berserker)
                    {
                        resultStats.Add(StatNames.PhysicalAttack);
                    }
                    else
                    {
                        resultStats.Add(StatNames.PhysicalAttack);
                        resultStats.Add(StatNames.MagicAttack);
                    }
                    break;

                case ItemSubCategories.Helmet:
                case ItemSubCategories.Armor:
                case ItemSubCategories.Belt:
                case ItemSubCategories.Gloves:
                case ItemSubCategories.Boots:
                    resultStats.Add(StatNames.Armor);
                    break;

                case ItemSubCategories.Ring:
                case ItemSubCategories.Amulet:
                    if (TSRandomEx.GetBoolValue())
                    {
                        resultStats.Add(StatNames.PhysicalAttack);
                    }
                    else
                    {
                        resultStats.Add(StatNames.MagicAttack);
                    }
                    break;
            }

            return resultStats.ToArray();
        }

        /// <summary>
        /// 서브 옵션 변경
        /// </summary>
        public void ChangeSubOption(int subStatIndex, ItemOption itemOption)
        {
            // subStatIndex counts only Sub entries, starting from zero. With Stats of [Base, Sub,
            // ByType, Sub], index 1 copies into Stats[3]. The option is copied into the existing
            // entry rather than replacing it, and an index past the last Sub entry changes
            // nothing.
            if (Stats.IsValid() && itemOption != null)
            {
                int regularStatIndex = 0;
                for (int i = 0; i < Stats.Count; i++)
                {
                    if (Stats[i].Type == ItemOptionTypes.Sub)
                    {
                        if (regularStatIndex == subStatIndex)
                        {
                            Stats[i].Copy(itemOption);
                            // The logged position is one-based.
                            Log.Info( LogTags.ItemOption, "아이템의 {2}번째 부가 옵션({0}, {1})을 설정합니다. ",
                                StringGetter.GetString(itemOption.Name),
                                itemOption.Value,
                                regularStatIndex + 1);
                        }
                        regularStatIndex++;
                    }
                }
            }
        }

        /// <summary>
        /// 아이템 부가 옵션(능력치) 설정
        /// </summary>
        public void SetupSubOptions(VItem itemInfo)
        {
            // Any existing Sub entry aborts the whole call with an error, so sub options are
            // rolled only once per list.
            if (Stats.IsValid())
            {
                for (int i = 0; i < Stats.Count; i++)
                {
                    if (Stats[i].Type == ItemOptionTypes.Sub)
                    {
                        Log.Error("아이템({0})의 부가 옵션이 이미 설정되어있습니다. 새롭게 부가 능력치를 설정하지 않습니다.", StringGetter.GetString(itemInfo.Name));
                        return;
                    }
                }
            }

            // The count comes from the grade, and accessories get one extra. A Rare accessory, for
            // example, asks for 2 + 1 = 3 sub options.
            int optionCount = GetSubOptionCount(itemInfo.Grade);

            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            if (itemData.IsValid() && itemData.Category == ItemCategories.Accessories)
            {
                optionCount++;
            }

            // Generated options are appended after the existing entries, without the
            // duplicate-name check in AddStat.
            List<ItemOption> newRegularStats = ItemCreateHandler.GetNewSubOptions(itemInfo, optionCount);
            if (newRegularStats.IsValid())
            {
                var newRegularStatsCount = newRegularStats.Count;
                for (int i = 0; i < newRegularStatsCount; i++)
                {
                    Stats.Add(newRegularStats[i]);
                    Log.Info( LogTags.ItemOption, "아이템({0})의 부가 옵션({1}, {2})을 설정합니다.",
                        StringGetter.GetString(itemInfo.Name),
                        StringGetter.GetString(newRegularStats[i].Name),
                        newRegularStats[i].Value);
                }
            }
        }

        /// <summary>
        /// Magic gives 1, Rare and Legendary give 2 each, and any other grade gives 0.
        /// </summary>
        private int GetSubOptionCount(GradeNames gradeName)
        {
            switch (gradeName)
            {
                case GradeNames.Magic:
                    return 1;
                case GradeNames.Rare:
                    return 2;
                case GradeNames.Legendary:
                    return 2;
            }
            return 0;
        }

        /// <summary>
        /// Adds each relic base stat with the value at the same index of BaseStatValues, without
        /// clearing Stats first. AddStat rejects names already present.
        /// </summary>
        public void SetRelicOption(VRelic relicInfo)
        {
            RelicData relicData = JsonDataManager.FindRelicDataClone(relicInfo.Name);
            if (relicData.IsValid() == false)
            {
                return;
            }

            if (relicData.BaseStats.IsValidArray() == false)
            {
                return;
            }

            for (int i = 0; i < relicData.BaseStats.Length; i++)
            {
                AddStat(relicData.BaseStats[i], relicData.BaseStatValues[i], ItemOptionTypes.Base);
            }
        }

        public void SetEngravingCount()
        {
            EngravingCount++;
        }

        /// <summary>
        /// Each stat becomes "(name, value), ", so the result keeps a trailing separator, and an
        /// empty list gives an empty string.
        /// </summary>
        public string GetContentString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            for (int i = 0; i < Stats.Count; i++)
            {
                stringBuilder.Append("(" + StringGetter.GetString(Stats[i].Name) + ", " + ValueStringEx.GetValueString(Stats[i].Name, Stats[i].Value) + "), ");
            }

            return stringBuilder.ToString();
        }
    }
}
