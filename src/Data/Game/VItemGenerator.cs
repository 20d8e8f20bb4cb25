/*
 * Builds item instances from their JSON item data and makes random drop choices: item level, which
 * equipment drops, relic grades and the order of soul gems. Each Create method looks up the item's
 * data and returns null if that data is not valid. Otherwise it applies a fixed series of setters
 * and finishes with Generate; the methods differ only in grade, level, slot index and base-stat
 * inputs. Grade rolls load four weights (normal, magic, rare, legendary) from a drop table, scale
 * them to sum to one, and walk their running total against one random float. Relic picks pass such
 * a grade to the relic collection manager.
 */
using System;
using System.Collections.Generic;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data.Game
{
    public static class VItemGenerator
    {
        /// <summary>
        /// Creates an item with grade None and the level stored in its data, with no assigned slot
        /// and a slot index of -1. Returns null without logging when the data lookup is not valid.
        /// </summary>
        public static VItem CreateItem(ItemNames itemName)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (DataValidator.IsValid(itemData))
            {
                Log.Info(LogTags.Item, "새로운 장비 아이템(" + EnumStringEx.ToLogString(itemName) + ") 생성을 시작합니다.");

                VItem item = new VItem(itemName);
                item.SetDifficulty();
                item.SetLevel(itemData.Level);
                item.SetGrade(GradeNames.None);
                item.SetToggleSlot(itemData);
                item.SetAssingedSlot(ItemAssingedSlots.None);
                item.SetSlotIndex(-1);
                item.SetBaseStat();
                item.SetSubOption();
                // Generate is the last step in every Create method, after all the setters have
                // run.
                item.Generate();
                Log.Info(LogTags.Item, "새로운 장비 아이템({0}) 정보 생성이 완료되었습니다. SID:{1}, 레벨:{2}, 등급:{3}",
                    EnumStringEx.ToLogString(itemName), item.SID, item.Level, EnumStringEx.ToLogString(item.Grade));
                return item;
            }

            return null;
        }

        /// <summary>
        /// Creates starting equipment with its grade fixed at Normal. Base stats are set with the
        /// player character passed in, unlike the other builders, which call SetBaseStat with no
        /// argument. Returns null when the data lookup is not valid.
        /// </summary>
        public static VItem CreateDefaultEquipment(ItemNames itemName, CharacterNames playerCharacterName)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (DataValidator.IsValid(itemData))
            {
                Log.Info(LogTags.Item, "새로운 장비 아이템(" + EnumStringEx.ToLogString(itemName) + ") 생성을 시작합니다.");

                VItem item = new VItem(itemName);
                item.SetGrade(GradeNames.Normal);
                item.SetLevel(itemData.Level);
                item.SetToggleSlot(itemData);
                item.SetDifficulty();
                item.SetAssingedSlot(ItemAssingedSlots.None);
                item.SetSlotIndex(-1);
                item.SetBaseStat(playerCharacterName);
                item.SetSubOption();
                item.Generate();
                Log.Info(LogTags.Item, "새로운 장비 아이템({0}) 정보 생성이 완료되었습니다. SID:{1}, 레벨:{2}, 등급:{3}",
                    EnumStringEx.ToLogString(itemName), item.SID, item.Level, EnumStringEx.ToLogString(item.Grade));

                return item;
            }

            return null;
        }

        /// <summary>
        /// Returns a VEquipment rather than a VItem. Level and grade come from the caller, so the
        /// data's own Level is not used here; the data is still needed for the toggle slot.
        /// </summary>
        public static VEquipment CreateEquipment(ItemNames itemName, int itemLevel, GradeNames gradeName)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (DataValidator.IsValid(itemData))
            {
                Log.Info(LogTags.Item, "새로운 장비 아이템(" + EnumStringEx.ToLogString(itemName) + ") 생성을 시작합니다.");
                VEquipment item = new VEquipment(itemName);
                item.SetGrade(gradeName);
                item.SetLevel(itemLevel);
                item.SetToggleSlot(itemData);
                item.SetDifficulty();
                item.SetAssingedSlot(ItemAssingedSlots.None);
                item.SetSlotIndex(-1);
                item.SetBaseStat();
                item.SetSubOption();
                item.Generate();
                Log.Info(LogTags.Item, "새로운 장비 아이템({0}) 정보 생성이 완료되었습니다. SID:{1}, 레벨:{2}, 등급:{3}",
                    EnumStringEx.ToLogString(itemName), item.SID, item.Level, EnumStringEx.ToLogString(item.Grade));

                return item;
            }

            return null;
        }

        /// <summary>
        /// Essence items take their grade from the data through SetDefaultGrade instead of a fixed
        /// value. Apart from that they are built like CreateItem, and null is returned without a
        /// warning on invalid data.
        /// </summary>
        public static VItem CreateEssence(ItemNames itemName)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (DataValidator.IsValid(itemData))
            {
                Log.Info(LogTags.Item, "새로운 정수 아이템(" + EnumStringEx.ToLogString(itemName) + ") 생성을 시작합니다.");
                VItem item = new VItem(itemName);
                item.SetDifficulty();
                item.SetLevel(itemData.Level);
                item.SetDefaultGrade(itemData);
                item.SetToggleSlot(itemData);
                item.SetAssingedSlot(ItemAssingedSlots.None);
                item.SetSlotIndex(-1);
                item.SetBaseStat();
                item.SetSubOption();
                item.Generate();
                Log.Info(LogTags.Item, "새로운 정수 아이템({0}) 정보 생성이 완료되었습니다. SID:{1}, 레벨:{2}, 등급:{3}",
                    EnumStringEx.ToLogString(itemName), item.SID, item.Level, EnumStringEx.ToLogString(item.Grade));

                return item;
            }

            return null;
        }

        /// <summary>
        /// Works like CreateEssence but stores the caller's slot index instead of -1. Logs a
        /// warning before returning null when the data is not valid.
        /// </summary>
        public static VItem CreateSoulGem(ItemNames itemName, int slotIndex)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (DataValidator.IsValid(itemData))
            {
                Log.Info(LogTags.Item, "새로운 영혼 보석 아이템(" + EnumStringEx.ToLogString(itemName) + ") 생성을 시작합니다.");
                VItem item = new VItem(itemName);
                item.SetDifficulty();
                item.SetLevel(itemData.Level);
                item.SetDefaultGrade(itemData);
                item.SetToggleSlot(itemData);
                item.SetAssingedSlot(ItemAssingedSlots.None);
                item.SetSlotIndex(slotIndex);
                item.SetBaseStat();
                item.SetSubOption();
                item.Generate();
                Log.Info(LogTags.Item, "새로운 영혼 보석 아이템({0}) 정보 생성이 완료되었습니다. SID:{1}, 레벨:{2}, 등급:{3}",
                    EnumStringEx.ToLogString(itemName), item.SID, item.Level, EnumStringEx.ToLogString(item.Grade));

                return item;
            }

            Log.Warning(LogTags.Item, "새로운 영혼 보석 아이템(" + EnumStringEx.ToLogString(itemName) + ") 정보를 생성할 수 없습니다.");
            return null;
        }

        /// <summary>
        /// Follows the same sequence as CreateSoulGem: grade from the data, slot index from the
        /// caller, and a warning plus null on invalid data.
        /// </summary>
        public static VItem CreatePrayer(ItemNames itemName, int slotIndex)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (DataValidator.IsValid(itemData))
            {
                Log.Info(LogTags.Item, "새로운 유물 조화 기도 아이템(" + EnumStringEx.ToLogString(itemName) + ") 생성을 시작합니다.");

                VItem item = new VItem(itemName);
                item.SetDifficulty();
                item.SetLevel(itemData.Level);
                item.SetDefaultGrade(itemData);
                item.SetToggleSlot(itemData);
                item.SetAssingedSlot(ItemAssingedSlots.None);
                item.SetSlotIndex(slotIndex);
                item.SetBaseStat();
                item.SetSubOption();
                item.Generate();
                Log.Info(LogTags.Item, "새로운 유물 조화 기도 아이템({0}) 정보 생성이 완료되었습니다. SID:{1}, 레벨:{2}, 등급:{3}",
                    EnumStringEx.ToLogString(itemName), item.SID, item.Level, EnumStringEx.ToLogString(item.Grade));

                return item;
            }

            Log.Warning(LogTags.Item, "새로운 유물 조화 기도 아이템(" + EnumStringEx.ToLogString(itemName) + ") 정보를 생성할 수 없습니다.");
            return null;
        }

        /// <summary>
        /// Picks a level up to two below the treasure class, never below 1. The upper bound passed
        /// is treasureClass + 1, matching the min-to-treasureClass range the log reports. Example:
        /// 5 gives 3 to 5; 2 gives max(1, 0) = 1, so 1 to 2.
        /// </summary>
        public static int PickItemLevelInRange(int treasureClass)
        {
            int minLevel = Mathf.Max(1, treasureClass - 2);
            int pickedLevel = TSRandomEx.Range(minLevel, treasureClass + 1);
            Log.Info(LogTags.ItemDrop, "드랍하는 아이템의 레벨을 설정합니다. 기본 레벨 :{0}({1}~{2}), 결과:{3}",
                treasureClass, minLevel, treasureClass, ColorStringEx.ToSelectString(pickedLevel, 1));
            return pickedLevel;
        }

        /// <summary>
        /// Collects every item whose data is valid and not blocked, whose type is Equipment, whose
        /// level equals itemLevel exactly, and which allows gradeName, matches equipmentSlots and
        /// is wearable by the currently selected character. One candidate is then chosen uniformly
        /// at random. Returns ItemNames.None when nothing qualifies, so callers must handle that
        /// value.
        /// </summary>
        public static ItemNames PickEquipment(GradeNames gradeName, int itemLevel, EquipmentSlotTypes[] equipmentSlots)
        {
            var validItemNameList = new List<ItemNames>();
            var playerCharacter = GameApp.GetSelectedCharacter();
            foreach (ItemNames itemName in TSEnumEx.GetValues<ItemNames>(true))
            {
                ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
                if (DataValidator.IsValid(itemData))
                {
                    if (!itemData.IsBlock &&
                        itemData.Type == ItemTypes.Equipment &&
                        itemData.Level == itemLevel &&
                        itemData.ContainsGrade(gradeName) &&
                        itemData.ContainsEquipmentSlot(equipmentSlots) &&
                        itemData.ContainsWearable(playerCharacter.Name))
                    {
                        validItemNameList.Add(itemName);
                        Log.Progress(LogTags.ItemDrop, "드랍할 수 있는 장비({0})를 등록합니다.", EnumStringEx.ToLogString(itemName));
                    }
                }
            }

            if (validItemNameList.Count > 0)
            {
                int pickedIndex = TSRandomEx.Range(0, validItemNameList.Count);

                Log.Info(LogTags.ItemDrop, "※ 드랍할 수 있는 장비({0})를 선정합니다.",
                    EnumStringEx.ToLogString(validItemNameList[pickedIndex]));
                return validItemNameList[pickedIndex];
            }

            return ItemNames.None;
        }

        /// <summary>
        /// Rolls relicCount relics, each with its own independent grade roll at the default
        /// non-advanced setting. A count of zero gives an empty array; a negative count makes the
        /// array allocation throw.
        /// </summary>
        public static RelicNames[] PickRelicItems(DropSpawnerNames spawnerName, int treasureClass, int relicCount)
        {
            var relics = new RelicNames[relicCount];
            for (int i = 0; i < relicCount; i++)
            {
                relics[i] = PickRelicItem(spawnerName, treasureClass);
            }
            return relics;
        }

        /// <summary>
        /// Rolls a grade from the spawner's table for this treasure class, then asks the relic
        /// collection for a droppable relic of that grade.
        /// </summary>
        public static RelicNames PickRelicItem(DropSpawnerNames spawnerName, int treasureClass, bool isAdvanced = false)
        {
            return PickRelicItem(PickGrade(spawnerName, treasureClass, isAdvanced));
        }

        /// <summary>
        /// The relic collection manager decides what is returned when no relic of this grade can
        /// drop.
        /// </summary>
        public static RelicNames PickRelicItem(GradeNames gradeName)
        {
            return Singleton<RelicCollectionManager>.Instance.PickDroppable(gradeName);
        }

        /// <summary>
        /// Returns all eleven soul gems of the requested tier, advanced or basic, each once and in
        /// shuffled order.
        /// </summary>
        public static SoulGemNames[] PickSoulGemItems(bool isAdvanced)
        {
            var deck = new Deck<SoulGemNames>();
            if (isAdvanced)
            {
                deck.Add(SoulGemNames.AdvancedStrengthSoulGem);
                deck.Add(SoulGemNames.AdvancedDexteritySoulGem);
                deck.Add(SoulGemNames.AdvancedIntelligenceSoulGem);
                deck.Add(SoulGemNames.AdvancedLifeSoulGem);
                deck.Add(SoulGemNames.AdvancedResourceSoulGem);
                deck.Add(SoulGemNames.AdvancedSkillSoulGem);
                deck.Add(SoulGemNames.AdvancedArmorSoulGem);
                deck.Add(SoulGemNames.AdvancedResistanceSoulGem);
                deck.Add(SoulGemNames.AdvancedSoulGemOfBasicSkill);
                deck.Add(SoulGemNames.AdvancedSoulGemOfCoreSkill);
                deck.Add(SoulGemNames.AdvancedSoulGemOfMasterySkill);
            }
            else
            {
                deck.Add(SoulGemNames.StrengthSoulGem);
                deck.Add(SoulGemNames.DexteritySoulGem);
                deck.Add(SoulGemNames.IntelligenceSoulGem);
                deck.Add(SoulGemNames.LifeSoulGem);
                deck.Add(SoulGemNames.ResourceSoulGem);
                deck.Add(SoulGemNames.SkillSoulGem);
                deck.Add(SoulGemNames.ArmorSoulGem);
                deck.Add(SoulGemNames.ResistanceSoulGem);
                deck.Add(SoulGemNames.SoulGemOfBasicSkill);
                deck.Add(SoulGemNames.SoulGemOfCoreSkill);
                deck.Add(SoulGemNames.SoulGemOfMasterySkill);
            }
            deck.Shuffle();
            return deck.ToArray();
        }

        /// <summary>
        /// Weighted grade roll. Example: weights 60, 30, 9, 1 normalize to 0.6, 0.3, 0.09, 0.01,
        /// giving running totals of 0.6, 0.9, 0.99 and 1.0. A random 0.95 first fits under 0.99 at
        /// index 2. Returns Normal when the table is not valid or when no running total reaches the
        /// random value.
        /// </summary>
        public static GradeNames PickGrade(DropSpawnerNames spawnerName, int treasureClass, bool isAdvanced)
        {
            var probabilities = GetGradeProbabilities(spawnerName, treasureClass, isAdvanced);
            if (DataValidator.IsValid(probabilities))
            {
                NormalizeProbabilities(probabilities);

                float pickedRate = TSRandomEx.GetFloatValue();

                float cumulativeProbability = 0;
                for (int i = 0; i < probabilities.Count; i++)
                {
                    cumulativeProbability += probabilities[i];
                    if (pickedRate <= cumulativeProbability)
                    {
                        // Index 0 maps to enum value 1, so the list order Normal, Magic, Rare,
                        // Legendary must match the grade enum's values from 1 upward.
                        GradeNames gradeName = (GradeNames)(i + 1);
                        Log.Info(LogTags.ItemDrop, "아이템의 등급({0})을 선정합니다.", EnumStringEx.ToLogString(gradeName));
                        return gradeName;
                    }
                }
            }

            return GradeNames.Normal;
        }

        /// <summary>
        /// Uses the same weighted roll as the overload above. The weights come from the spawner's
        /// item drop table instead of a relic table keyed by treasure class.
        /// </summary>
        public static GradeNames PickGrade(DropSpawnerNames spawnerName)
        {
            var probabilities = GetGradeProbabilities(spawnerName);
            if (DataValidator.IsValid(probabilities))
            {
                NormalizeProbabilities(probabilities);

                float pickedRate = TSRandomEx.GetFloatValue();
                float cumulativeProbability = 0;
                for (int i = 0; i < probabilities.Count; i++)
                {
                    cumulativeProbability += probabilities[i];
                    if (pickedRate <= cumulativeProbability)
                    {
                        GradeNames gradeName = (GradeNames)(i + 1);
                        Log.Info(LogTags.ItemDrop, "아이템의 등급({0})을 선정합니다.", EnumStringEx.ToLogString(gradeName));
                        return gradeName;
                    }
                }
            }

            return GradeNames.Normal;
        }

        #region Private

        /// <summary>
        /// Builds the relic drop table key from the spawner name and treasure class; only reward
        /// boxes get the Advanced prefix. Example: an advanced RewardBox at class 3 gives
        /// AdvancedRewardBox3, and a CursedBox at class 2 gives CursedBox2. Any other spawner logs
        /// an error and returns null, and so does a missing table.
        /// </summary>
        private static List<float> GetGradeProbabilities(DropSpawnerNames spawnerName, int treasureClass, bool isAdvanced)
        {
            string dropTableName = string.Empty;

            switch (spawnerName)
            {
                case DropSpawnerNames.RewardBox:
                    if (isAdvanced)
                        dropTableName = "Advanced";
                    // Appends, so the prefix set just above is kept.
                    dropTableName += spawnerName.ToString() + treasureClass.ToString();
                    break;
                case DropSpawnerNames.CursedBox:
                case DropSpawnerNames.RelicShop:
                    dropTableName += spawnerName.ToString() + treasureClass.ToString();
                    break;

                default:
                    Log.Error("지정한 스포너의 이름({0})으로 아이템의 등급 확률을 찾을 수 없습니다.", spawnerName);
                    return null;
            }

            var dropRelicData = JsonDataManager.FindDropRelicDataClone(dropTableName);
            if (DataValidator.IsValid(dropRelicData))
            {
                // Order matters here, because PickGrade turns each index i into grade value i + 1.
                var probabilities = new List<float>
                {
                    dropRelicData.Normal,
                    dropRelicData.Magic,
                    dropRelicData.Rare,
                    dropRelicData.Legendary
                };
                Log.Info(LogTags.ItemDrop, "{0} 아이템 드랍 테이블에서 아이템의 등급 확률을 불러옵니다. 일반:{1}. 마법:{2}, 희귀:{3}, 전설:{4}",
                    dropTableName, dropRelicData.Normal.GetPercentString(), dropRelicData.Magic.GetPercentString(),
                    dropRelicData.Rare.GetPercentString(), dropRelicData.Legendary.GetPercentString());

                return probabilities;
            }

            return null;
        }

        /// <summary>
        /// Unlike the overload above, this returns an empty list instead of null when the table is
        /// missing. With no entries the roll's loop never runs, and Normal is returned.
        /// </summary>
        private static List<float> GetGradeProbabilities(DropSpawnerNames spawnerName)
        {
            var probabilities = new List<float>();

            DropItemData dropItemData = JsonDataManager.FindItemDropDataClone(spawnerName);
            if (DataValidator.IsValid(dropItemData))
            {
                probabilities.Add(dropItemData.Normal);
                probabilities.Add(dropItemData.Magic);
                probabilities.Add(dropItemData.Rare);
                probabilities.Add(dropItemData.Legendary);
                Log.Info(LogTags.ItemDrop, "{0} 아이템 드랍 테이블에서 아이템의 등급 확률을 불러옵니다. 일반:{1}. 마법:{2}, 희귀:{3}, 전설:{4}",
                    spawnerName, dropItemData.Normal.GetPercentString(), dropItemData.Magic.GetPercentString(),
                    dropItemData.Rare.GetPercentString(), dropItemData.Legendary.GetPercentString());
            }
            else
            {
                Log.Error("지정한 스포너의 이름({0})으로 아이템의 등급 확률을 찾을 수 없습니다.", spawnerName);
            }

            return probabilities;
        }

        /// <summary>
        /// Scales the weights in place to sum to 1 by dividing each by their total, so tables may
        /// store any positive scale, such as percentages. If the weights sum to zero, every entry
        /// becomes NaN, no running total passes the comparison, and the roll falls back to Normal.
        /// </summary>
        private static void NormalizeProbabilities(List<float> probabilities)
        {
            float totalProb = 0;
            foreach (float probability in probabilities)
            {
                totalProb += probability;
            }
            for (int i = 0; i < probabilities.Count; i++)
            {
                probabilities[i] /= totalProb;
            }
        }

        #endregion Private
    }
}
