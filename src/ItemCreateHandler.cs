/*
 * Builds item and option candidate lists from the JSON data tables for the selected character, and
 * rolls sub-options for a new or rerolled item. Every lookup goes through a JsonDataManager clone
 * lookup, and entries with invalid data are skipped instead of failing the call. Sub-option
 * rolling runs from GetNewSubOptions to GetSubOptionNames, which uses GetSelectableAttribute and
 * GetAddedStats to build a stat pool. TryOptionStat and ItemValueCalculator then give each drawn
 * stat a level-based range and a rolled value. The class keeps no state of its own, but
 * PickItemDropChance calls Shuffle on the deck the caller passes in.
 */
using BreakInfinity;
using System;
using System.Collections.Generic;
using System.Linq;
using BeldeRen;
using ObmeRix.Data;

namespace ObmeRix
{
    public static class ItemCreateHandler
    {
        /// <summary>
        /// 보유 레시피 확인
        /// </summary>
        public static RecipeNames[] GetDonHaveRecipes()
        {
            // Collects the recipe names from the data table that the selected character does not
            // own yet. With no selected character or no valid recipe data, the result is an empty
            // array, never null.
            List<RecipeNames> allRecipeList = new List<RecipeNames>();

            VCharacter character = GameApp.GetSelectedCharacter();

            if (character != null)
            {
                var recipeDatas = JsonDataManager.GetRecipeDatas();
                if (recipeDatas.IsValidArray())
                {
                    for (int n = 0; n < recipeDatas.Length; ++n)
                    {
                        // Membership is tested by name against the character's recipe collection,
                        // so a name that appears twice in the table is added twice.
                        if (!character.Recipe.Contains(recipeDatas[n].Name))
                        {
                            allRecipeList.Add(recipeDatas[n].Name);
                        }
                    }
                }
            }

            return allRecipeList.ToArray();
        }

        /// <summary>
        /// 잠금해제된 아이템인지 체크한다.
        /// </summary>
        public static ItemNames[] GetUnlockItems(ItemTypes itemType)
        {
            // Gathers item names of the requested type that the selected character can wear.
            // Blocked items are left out, and for equipment so are items whose first grade is
            // Legendary.
            List<ItemNames> itemNameList = new List<ItemNames>();
            var itemNames = TSEnumEx.GetValues<ItemNames>(false);

            VCharacter character = GameApp.GetSelectedCharacter();
            if (character != null)
            {
                ItemData itemData;
                // The loop starts at index 1, so the first value returned by GetValues is never
                // considered.
                for (int i = 1; i < itemNames.Length; i++)
                {
                    itemData = JsonDataManager.FindItemDataClone(itemNames[i]);
                    if (!itemData.IsValid() || itemData.IsBlock)
                    {
                        continue;
                    }

                    if (itemData.Type != itemType)
                    {
                        continue;
                    }

                    if (itemType == ItemTypes.Equipment)
                    {
                        // Only Grades[0] is checked, so an equipment item that lists Legendary in
                        // a later slot still passes.
                        if (itemData.Grades[0] == GradeNames.Legendary)
                        {
                            continue;
                        }
                    }

                    if (!itemData.ContainsWearable(character.Name))
                    {
                        continue;
                    }

                    itemNameList.Add(itemData.Name);
                }
            }

            return itemNameList.ToArray();
        }

        public static Deck<ItemNames> GetContainsLevelItems(Deck<ItemNames> itemDeck, int minLevel, int maxLevel)
        {
            // Fills a new deck with the items whose data level lies in minLevel..maxLevel
            // inclusive, and leaves the input deck as it was. Example: items at levels 1, 4 and 9
            // with a range of 3..8 keep only the level-4 item.
            Deck<ItemNames> result = new Deck<ItemNames>();
            // A minimum below 1 is raised to 1, so 0 or -5 behave like 1. maxLevel is not clamped,
            // so a maxLevel below the minimum yields an empty deck.
            if (minLevel < 1)
                minLevel = 1;

            ItemData itemData;
            for (int i = 0; i < itemDeck.Count; i++)
            {
                itemData = JsonDataManager.FindItemDataClone(itemDeck.Get(i));
                if (!itemData.IsValid())
                {
                    continue;
                }

                if (itemData.Level < minLevel)
                    continue;

                if (itemData.Level > maxLevel)
                    continue;

                result.Add(itemData.Name);
            }

            return result;
        }

        public static GradeNames PickDropGradeChance(Deck<ItemNames> itemDeck)
        {
            // An empty deck returns GradeNames.None before any data lookup is made.
            if (itemDeck.Count == 0)
            {
                return GradeNames.None;
            }

            List<GradeNames> gradeList = new List<GradeNames>();


            ItemData itemData;
            for (int i = 0; i < itemDeck.Count; i++)
            {
                itemData = JsonDataManager.FindItemDataClone(itemDeck.Get(i));
                if (!itemData.IsValid())
                {
                    continue;
                }

                for (int j = 0; j < itemData.Grades.Length; j++)
                {
                    if (gradeList.Contains(itemData.Grades[j]))
                    {
                        continue;
                    }

                    gradeList.Add(itemData.Grades[j]);
                }
            }

            return GradeNames.Normal;
        }

        public static ItemNames PickItemDropChance(Deck<ItemNames> itemDeck, GradeNames gradeName)
        {
            // Returns None for an empty deck, and also when no item in the deck lists the
            // requested grade.
            if (itemDeck.Count == 0)
            {
                return ItemNames.None;
            }

            // Shuffle is called on the caller's deck, so the scan order is random, and with it
            // which matching item is returned first.
            itemDeck.Shuffle();
            for (int i = 0; i < itemDeck.Count; i++)
            {
                ItemNames itemName = itemDeck.Get(i);
                if (GradesInItem(itemName, gradeName))//사용가능 아이템에 해당 등급이 있는지
                    return itemName;
            }

            return ItemNames.None;
        }

        private static bool GradesInItem(ItemNames itemName, GradeNames gradeName)
        {
            // True only when the item's data is valid and one of its grades equals gradeName.
            // Invalid data counts as no match.
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (itemData.IsValid())
            {
                for (int i = 0; i < itemData.Grades.Length; i++)
                {
                    if (itemData.Grades[i] == gradeName)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 신규 아이템 보조 옵션 표시
        /// </summary>
        public static List<ItemOption> GetNewSubOptions(VItem itemInfo, int count, int changeIndex = -1)
        {
            // Each drawn stat becomes a Sub option with its level-based range and a value rolled
            // in that range. Stats without range data are dropped, so the list can hold fewer than
            // count entries.
            List<ItemOption> result = new List<ItemOption>();

            StatNames[] stats = GetSubOptionNames(itemInfo, count, changeIndex);
            for (int i = 0; i < stats.Length; i++)
            {
                if (!TryOptionStat(stats[i]))
                {
                    continue;
                }

                StatValueRangeData statValueRangeData = JsonDataManager.FindStatValueRangeDataClone(stats[i]);

                // 수치 획득
                float min = statValueRangeData.GetMinValue(itemInfo.Level);
                float max = statValueRangeData.GetMaxValue(itemInfo.Level);
                // Both bounds come from the item's level. The rolled value is rounded for percent
                // stats and is a whole number for all other stats.
                float value = ItemValueCalculator.GetOptionValue(stats[i], min, max);

                Log.Info(LogTags.ItemOption, "아이템({0})의 보조 능력치({1})를 설정합니다. {2}({3}~{4})"
                    ,itemInfo.Name.ToLogString()
                    , stats[i].ToLogString()
                    , ValueStringEx.GetValueString(stats[i], value, true)
                    , ValueStringEx.GetValueString(stats[i], min)
                    , ValueStringEx.GetValueString(stats[i], max));

                var option = new ItemOption(stats[i], ItemOptionTypes.Sub, min, max, value);
                result.Add(option);
            }

            return result;
        }

        /// <summary>
        /// 보조 옵션 스탯 뽑기
        /// </summary>
        /// <param name="itemInfo"> 변경 대상 장비 </param>
        /// <param name="count"> 뽑을 총 스탯의 개수 </param>
        /// <param name="changeIndex"> 변경대상지정(음수는 모든 스탯을 변경) </param>
        private static StatNames[] GetSubOptionNames(VItem itemInfo, int count, int changeIndex = -1)
        {
            List<StatNames> result = new List<StatNames>();

            //아이템 옵션 계열 확인(아이템 정보에서 아이템 명으로 아이템 옵션 계열 확인)
            ItemOptionAttributeTypes[] ItemLists = GetSelectableAttribute(JsonDataManager.FindItemDataClone(itemInfo.Name).SubCategory);

            if (ItemLists.Length != 0) //아이템 옵션 계열이 정상적으로 확인 되었으면,
            {
                //사용 가능 스탯 리스트(덱) 생성 
                Deck<StatNames> statusList = new Deck<StatNames>();
                // options gathers every stat included by each selectable attribute group, so a
                // stat listed under two groups is added twice.
                List<StatNames> options = new List<StatNames>();

                // 사용 가능 스탯 확인 
                // 옵션 계열 리스트에서 사용 가능 스탯 테이블을 엑셀에서 가져옴(엑셀에 명시된 대로 아이템 욥션 리스트 작성)
                for (int i = 0; i < ItemLists.Length; i++)
                {
                    OptionAttributeData itemOption = JsonDataManager.FindOptionSelectDataClone(ItemLists[i]);

                    for (int j = 0; j < itemOption.IncludeStats.Length; j++)
                    {
                        options.Add(itemOption.IncludeStats[j]);
                    }

                }

                statusList.AddRange(options.ToArray());

                // 아이템에 이미 부여된 보조 옵션 스탯과는 겹치지 않도록한다. //이미 능력치가 결정된 보조옵션에 중복되지 않는 능력치를 리스트에 넣음 
                StatNames[] addedStats = GetAddedStats(itemInfo, ItemOptionTypes.Sub);
                if (addedStats.IsValidArray())
                {
                    for (int i = 0; i < addedStats.Length; i++)
                    {
                        // Skipping changeIndex leaves the stat being replaced in the pool, so a
                        // reroll can land on that same stat. A negative index matches nothing, so
                        // every existing sub stat is removed. Example: with existing stats A, B, C
                        // and changeIndex 1, A and C are removed and B stays.
                        if (i == changeIndex)
                        {
                            // 현재 변경하려는 항목은 무시
                            continue;
                        }

                        // Contains is checked first, so existing stats that are not in the pool
                        // are ignored.
                        if (statusList.Contains(addedStats[i]))
                        {
                            statusList.Remove(addedStats[i]);
                        }
                    }
                }

                statusList.Shuffle();
                // Exactly count stats are drawn from the shuffled pool with Pick and appended in
                // draw order.
                for (int i = 0; i < count; i++)
                {
                    StatNames status = statusList.Pick();
                    result.Add(status);
                }
            }
            // When a valid category row enables no attribute group, no stats are drawn, and
            // GetNewSubOptions then returns an empty list.
            return result.ToArray();
        }

        /// <summary>
        /// 부여된 능력치 목록 반환
        /// </summary>
        private static StatNames[] GetAddedStats(VItem itemInfo, ItemOptionTypes optionType)
        {
            // Returns the stat names of the item's options of this type in their stored order, and
            // that order is what changeIndex indexes. Returns null when IsValid rejects the
            // options.
            ItemOption[] options = itemInfo.GetTypeInOptions(optionType);
            if (options.IsValid())
            {
                List<StatNames> result = new List<StatNames>();

                for (int i = 0; i < options.Length; i++)
                {
                    result.Add(options[i].Name);
                }

                return result.ToArray();
            }

            return null;
        }

        /// <summary>
        /// 선택가능 속성 찾기
        /// </summary>
        private static ItemOptionAttributeTypes[] GetSelectableAttribute(ItemSubCategories subCategory)
        {
            // Each true flag in the sub-category's option row adds its attribute group, in the
            // fixed order below. A valid row with every flag false gives an empty array.
            List<ItemOptionAttributeTypes> result = new List<ItemOptionAttributeTypes>();

            OptionCategoryData optionData = JsonDataManager.FindOptionCategoryDataClone(subCategory);
            if (optionData.IsValid())
            {
                // 분류 이름을 갖고 있는 컬럼이면 True
                if (optionData.RegularOffensive)
                {
                    result.Add(ItemOptionAttributeTypes.RegularOffensive);
                }

                if (optionData.RegularDefensive)
                {
                    result.Add(ItemOptionAttributeTypes.RegularDefensive);
                }

                if (optionData.ResourceGeneration)
                {
                    result.Add(ItemOptionAttributeTypes.ResourceGeneration);
                }

                if (optionData.Miscellaneous)
                {
                    result.Add(ItemOptionAttributeTypes.Miscellaneous);
                }

                if (optionData.Movement)
                {
                    result.Add(ItemOptionAttributeTypes.Movement);
                }

                if (optionData.ElementalAttack)
                {
                    result.Add(ItemOptionAttributeTypes.ElementalAttack);
                }

                if (optionData.MajorAttack)
                {
                    result.Add(ItemOptionAttributeTypes.MajorAttack);
                }

                if (optionData.AttackSpeed)
                {
                    result.Add(ItemOptionAttributeTypes.AttackSpeed);
                }

                if (optionData.CriticalDamage)
                {
                    result.Add(ItemOptionAttributeTypes.CriticalDamage);
                }

                if (optionData.CriticalChance)
                {
                    result.Add(ItemOptionAttributeTypes.CriticalChance);
                }

                return result.ToArray();
            }

            return new ItemOptionAttributeTypes[1];
        }
        private static bool TryOptionStat(StatNames statName)
        {
            // A stat is usable only if the StatValueRange table has a valid row for it. Otherwise
            // a warning naming the stat is logged and the caller skips that stat.
            StatValueRangeData rangeData = JsonDataManager.FindStatValueRangeDataClone(statName);
            if (rangeData.IsValid())
            {
                return true;
            }

            Log.Warning("StatValueRange_Sheet에 능력치이 정의되지 않았습니다 : {0} ", StringGetter.GetString(statName));
            return false;
        }

    }

}
