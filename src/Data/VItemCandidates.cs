/*
 * Keeps, for camp shops, rewards, prayers and boxes, the item names currently offered, so saved
 * data can restore the same offers. Each of the eight pools is a VItemCandidate: a fixed array of
 * name strings plus a reroll counter and a sold-out flag. In a slot, an empty string marks one
 * that was never filled and "None" marks one that was unregistered. VItemCandidates wraps the
 * pools in typed register, find, unregister, clear and reroll methods that convert enum values to
 * and from these strings. CreateDefault sizes the pools; after loading, OnLoadGameData must run
 * first so any pool absent from the data exists before other calls touch it.
 */
using System;
using Newtonsoft.Json;
using ObmeRix;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// 데이터 직렬화 클래스를 작성한 코드
    /// </summary>
    [Serializable]
    public class VItemCandidate
    {
        /// <summary>
        /// One candidate key per slot; null for a pool built with the parameterless constructor, in
        /// which case sets fail and lookups return false or default.
        /// </summary>
        public string[] Names = null;
        /// <summary>
        /// Number of rerolls so far; Clear zeroes it, while ResetNames and TryResetName leave it.
        /// </summary>
        public int RerollCount;
        /// <summary>
        /// Clear sets this back to false.
        /// </summary>
        public bool IsSoldOut;

        /// <summary>
        /// Leaves Names null; CreateEmptyData uses this for pools missing from loaded data.
        /// </summary>
        public VItemCandidate()
        {
        }

        /// <summary>
        /// Fills every slot with an empty string, the never-filled marker that Contains() treats as
        /// empty; capacity 0 gives an empty array.
        /// </summary>
        public VItemCandidate(int capacity)
        {
            Names = new string[capacity];
            for (int i = 0; i < capacity; i++)
            {
                Names[i] = string.Empty;
            }
        }

        public void OnLoadGameData()
        {
        }

        /// <summary>
        /// Marks every slot "None" but keeps RerollCount and IsSoldOut, unlike Clear.
        /// </summary>
        public void ResetNames()
        {
            if (Names != null)
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    Names[i] = "None";
                }
            }
        }

        /// <summary>
        /// Full reset: slots back to empty strings, reroll count to 0, sold-out flag off.
        /// </summary>
        public void Clear()
        {
            if (Names != null)
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    Names[i] = string.Empty;
                }
            }

            RerollCount = 0;
            IsSoldOut = false;
        }

        /// <summary>
        /// Returns false with nothing changed when Names is null or index is not below its length.
        /// </summary>
        public bool TrySetName(int index, string key)
        {
            if (Names != null && Names.Length > index)
            {
                Names[index] = key;
                return true;
            }

            return false;
        }

        /// <summary> 갱신횟수는 초기화하지 않음 </summary>
        public bool TryResetName(int index)
        {
            if (Names != null && Names.Length > index)
            {
                Names[index] = "None";
                return true;
            }

            return false;
        }

        /// <summary>
        /// True only when every slot holds a real name; a single empty or "None" slot makes it
        /// false, as does a null array. A zero-length array passes because no slot fails. Example:
        /// {"A", "None"} gives false.
        /// </summary>
        public bool Contains()
        {
            if (Names != null)
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    if (string.IsNullOrEmpty(Names[i]))
                    {
                        return false;
                    }

                    if (Names[i] == "None")
                    {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Exact string match against any slot, whatever its position.
        /// </summary>
        public bool Contains(string key)
        {
            if (Names != null)
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    if (Names[i] == key)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The slot only confirms presence; the key itself is converted, and a key found in no slot
        /// gives default(TEnum).
        /// </summary>
        public TEnum FindName<TEnum>(string key) where TEnum : struct
        {
            if (Names != null)
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    if (Names[i] == key)
                    {
                        return key.ToEnum<TEnum>();
                    }
                }
            }

            return default;
        }

        /// <summary>
        /// Converts the string stored at the slot; null Names or an index past the end gives
        /// default(TEnum).
        /// </summary>
        public TEnum FindNameAt<TEnum>(int index) where TEnum : struct
        {
            if (Names != null && Names.Length > index)
            {
                string key = Names[index];
                return key.ToEnum<TEnum>();
            }

            return default;
        }
    }

    /// <summary>
    /// Eight pools, each driven by its own typed methods below, with slot counts set in
    /// CreateDefault.
    /// </summary>
    [Serializable]
    public class VItemCandidates
    {
        /// <summary>
        /// 정수 1, 2 획득 보상에 대한 후보들
        /// </summary>
        public VItemCandidate EssencesForReward;

        /// <summary>
        /// 기도 후보들
        /// </summary>
        public VItemCandidate Prayers;

        /// <summary>
        /// 캠프에서 한 회차 판매중인 비약
        /// </summary>
        public VItemCandidate ElixirForSale;

        /// <summary>
        /// 상자 유물 동적 후보들
        /// </summary>
        public VItemCandidate RelicsInBox;

        /// <summary>
        /// 상자 영혼 보석 동적 후보들
        /// </summary>
        public VItemCandidate SoulGemsInBox;

        /// <summary>
        /// 캠프에서 한 회차 판매중인 요리
        /// </summary>
        public VItemCandidate FoodForSale;

        /// <summary>
        /// 캠프에서 한 회차 판매중인 유물 후보들
        /// </summary>
        public VItemCandidate RelicsForSale;

        /// <summary>
        /// 캠프에서 한 회차 판매중인 기술 후보들 (신 스킬을 구매하여 강화할 수 있다)
        /// </summary>
        public VItemCandidate SkillsForSale;

        #region GameData

        /// <summary>
        /// Clears all eight pools, including reroll counts and sold-out flags; every pool must
        /// already exist, as after CreateDefault or OnLoadGameData.
        /// </summary>
        public void RemoveIngameData()
        {
            // 게임 데이터
            EssencesForReward.Clear();
            Prayers.Clear();
            ElixirForSale.Clear();
            FoodForSale.Clear();
            SkillsForSale.Clear();
            RelicsForSale.Clear();
            RelicsInBox.Clear();
            SoulGemsInBox.Clear();
        }

        #endregion GameData

        #region Json : Write / Read / Remove

        public void OnLoadGameData()
        {
            // Must come before the calls below, which would throw on a pool absent from the loaded
            // data.
            CreateEmptyData();

            EssencesForReward.OnLoadGameData();
            Prayers.OnLoadGameData();
            ElixirForSale.OnLoadGameData();
            FoodForSale.OnLoadGameData();
            SkillsForSale.OnLoadGameData();
            RelicsForSale.OnLoadGameData();
            RelicsInBox.OnLoadGameData();
            SoulGemsInBox.OnLoadGameData();
        }

        /// <summary>
        /// Creates only the pools that are missing, each with Names null, so pools restored from
        /// saved data keep their slots and counts. A pool created here has no slots, so index-based
        /// registration on it fails until something replaces its array.
        /// </summary>
        private void CreateEmptyData()
        {
            if (EssencesForReward == null)
            {
                EssencesForReward = new VItemCandidate();
            }

            if (Prayers == null)
            {
                Prayers = new VItemCandidate();
            }

            if (ElixirForSale == null)
            {
                ElixirForSale = new VItemCandidate();
            }

            if (FoodForSale == null)
            {
                FoodForSale = new VItemCandidate();
            }

            if (SkillsForSale == null)
            {
                SkillsForSale = new VItemCandidate();
            }

            if (RelicsForSale == null)
            {
                RelicsForSale = new VItemCandidate();
            }

            if (RelicsInBox == null)
            {
                RelicsInBox = new VItemCandidate();
            }

            if (SoulGemsInBox == null)
            {
                SoulGemsInBox = new VItemCandidate();
            }
        }

        /// <summary>
        /// Slot counts: two each for essences and prayers, one each for elixir and food, three each
        /// for skills, relics for sale, relics in boxes and soul gems in boxes.
        /// </summary>
        public static VItemCandidates CreateDefault()
        {
            var newVItemCandidates = new VItemCandidates();

            newVItemCandidates.EssencesForReward = new VItemCandidate(2);
            newVItemCandidates.Prayers = new VItemCandidate(2);

            newVItemCandidates.ElixirForSale = new VItemCandidate(1);
            newVItemCandidates.FoodForSale = new VItemCandidate(1);

            newVItemCandidates.SkillsForSale = new VItemCandidate(3);
            newVItemCandidates.RelicsForSale = new VItemCandidate(3);
            newVItemCandidates.RelicsInBox = new VItemCandidate(3);
            newVItemCandidates.SoulGemsInBox = new VItemCandidate(3);

            return newVItemCandidates;
        }

        #endregion Json : Write / Read / Remove

        #region Reroll

        /// <summary>
        /// Only relic, food, skill and elixir rerolls map to a pool here; any other type returns 0.
        /// </summary>
        public int GetRerollCount(InteractionObjectUseTypes type)
        {
            switch (type)
            {
                case InteractionObjectUseTypes.RerollRelic: return RelicsForSale.RerollCount;
                case InteractionObjectUseTypes.RerollFood: return FoodForSale.RerollCount;
                case InteractionObjectUseTypes.RerollSkill: return SkillsForSale.RerollCount;
                case InteractionObjectUseTypes.RerollElixir: return ElixirForSale.RerollCount;
            }

            return 0;
        }

        #endregion Reroll

        #region EssenceInCamp

        /// <summary>
        /// With default sizing this needs both essence slots filled with real names, not just one.
        /// </summary>
        public bool ContainsEssencesInCamp()
        {
            if (EssencesForReward.Contains())
            {
                return true;
            }

            return false;
        }

        public EssenceNames FindEssenceInCamp(int index)
        {
            return EssencesForReward.FindNameAt<EssenceNames>(index);
        }

        public void RegisterEssenceInCamp(int index, EssenceNames essenceName)
        {
            // An out-of-range index leaves the slots unchanged and logs nothing.
            if (EssencesForReward.TrySetName(index, essenceName.ToString()))
            {
                Log.Info(LogTags.Essence, $"[GameData] 캠프 내 판매 정수 ({index + 1})번째 후보 ({essenceName})를 등록합니다.");
            }
        }

        /// <summary>
        /// Leaves "None" in every slot and keeps the reroll count; ClearEssencesInCamp instead
        /// empties the slots and zeroes the counts.
        /// </summary>
        public void UnregisterAllEssenceInCamp()
        {
            EssencesForReward.ResetNames();

            Log.Info(LogTags.Essence, "[GameData] 캠프 내 모든 판매 정수 후보를 등록 해제합니다.");
        }

        public void ClearEssencesInCamp()
        {
            EssencesForReward.Clear();

            Log.Info(LogTags.Essence, "[GameData] 캠프 내 모든 판매 정수 후보를 초기화합니다.");
        }

        #endregion EssenceInCamp

        #region Elixir : 비약 전용 개편

        /// <summary>
        /// 캠프 내 판매중인 비약이 있는지 확인합니다.
        /// </summary>
        public bool ContainsElixirForSale()
        {
            if (ElixirForSale.Contains())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 캠프에 판매해야할 후보 비약을 등록합니다.
        /// </summary>
        public void RegisterElixirForSale(ElixirNames elixirItemName)
        {
            // Replaces the whole array with one new slot instead of setting slot 0, so it works
            // even when Names is null after loading; RerollCount and IsSoldOut are untouched.
            ElixirForSale.Names = new string[1] { elixirItemName.ToString() };
            Log.Info(LogTags.Food, "[GameData] 캠프 내 판매 비약 후보 (" + elixirItemName.ToLogString() + ")를 등록합니다.");
        }

        public void UnregisterElixirForSale()
        {
            ElixirForSale.ResetNames();

            Log.Info(LogTags.Food, $"[GameData] 캠프 내 판매 비약 후보를 등록 해제합니다.");
        }

        public void ClearElixirForSale()
        {
            ElixirForSale.Clear();

            Log.Info(LogTags.Food, $"[GameData] 캠프 내 판매 비약 후보를 초기화합니다.");
        }

        /// <summary>
        /// Example: with maxCount 3, counts 0 to 2 return false and 3 or more return true.
        /// </summary>
        public bool CheckMaxElixirRerollCount(int maxCount)
        {
            return ElixirForSale.RerollCount >= maxCount;
        }

        /// <summary>
        /// Increments with no upper bound; the limit is only enforced through
        /// CheckMaxElixirRerollCount.
        /// </summary>
        public void AddElixirRerollCount()
        {
            ElixirForSale.RerollCount++;
            Log.Info(LogTags.Food, $"[GameData] 캠프 내 판매 비약을 갱신합니다. 갱신 횟수:({ElixirForSale.RerollCount}).");
        }

        public void ResetElixirRerollCount()
        {
            ElixirForSale.RerollCount = 0;

            Log.Info(LogTags.Food, $"[GameData] 캠프 내 판매 비약의 갱신 횟수를 초기화합니다. 갱신 횟수:({ElixirForSale.RerollCount}).");
        }

        #endregion Elixir : 비약 전용 개편

        #region Food : 요리

        /// <summary>
        /// 캠프 내 판매중인 요리가 있는지 확인합니다.
        /// </summary>
        public bool ContainsFoodForSale()
        {
            if (FoodForSale.Contains())
            {
                return true;
            }

            return false;
        }

        public void RegisterFoodForSale(FoodNames foodName)
        {
            // Same whole-array replacement as RegisterElixirForSale, so any earlier food slots are
            // discarded.
            FoodForSale.Names = new string[1] { foodName.ToString() };
            Log.Info(LogTags.Food, "[GameData] 캠프 내 판매 요리 후보 (" + foodName.ToLogString() + ")를 등록합니다.");
        }

        public void UnregisterFoodForSale()
        {
            FoodForSale.ResetNames();

            Log.Info(LogTags.Food, $"[GameData] 캠프 내 판매 요리 후보를 등록 해제합니다.");
        }

        public void ClearFoodForSale()
        {
            FoodForSale.Clear();

            Log.Info(LogTags.Food, $"[GameData] 캠프 내 판매 요리 후보를 초기화합니다.");
        }

        public bool CheckMaxFoodRerollCount(int maxCount)
        {
            return FoodForSale.RerollCount >= maxCount;
        }

        public void AddFoodRerollCount()
        {
            FoodForSale.RerollCount++;
            Log.Info(LogTags.Food, $"[GameData] 캠프 내 판매 요리을 갱신합니다. 갱신 횟수:({FoodForSale.RerollCount}).");
        }

        public void ResetFoodRerollCount()
        {
            FoodForSale.RerollCount = 0;

            Log.Info(LogTags.Food, $"[GameData] 캠프 내 판매 요리의 갱신 횟수를 초기화합니다. 갱신 횟수:({FoodForSale.RerollCount}).");
        }

        #endregion Food : 요리

        #region Prayers : 기도

        /// <summary>
        /// 기도에 대한 동적 정보가 포함되어 있는지 확인한다.
        /// </summary>
        public bool ContainsPrayerss()
        {
            // Like the other Contains wrappers, this is false while any prayer slot is empty or
            // "None".
            if (Prayers.Contains())
            {
                return true;
            }
            return false;
        }

        public PrayersNames FindPrayers(int index)
        {
            return Prayers.FindNameAt<PrayersNames>(index);
        }

        /// <summary>
        /// An out-of-range index leaves the prayers unchanged and logs nothing.
        /// </summary>
        public void RegisterPrayers(int index, PrayersNames prayersName)
        {
            if (Prayers.TrySetName(index, prayersName.ToString()))
            {
                Log.Info(LogTags.Prayers, $"[GameData] 기도의 ({index + 1})번째 후보 ({prayersName})를 등록합니다.");
            }
        }

        public void UnregisterAllPrayers()
        {
            Prayers.ResetNames();

            Log.Info(LogTags.Prayers, "[GameData] ] 모든 기도 후보를 등록 해제합니다.");
        }

        public void ClearPrayerss()
        {
            Prayers.Clear();

            Log.Info(LogTags.Prayers, $"[GameData] 모든 판매 기도 후보를 초기화합니다.");
        }

        #endregion Prayers : 기도

        #region RelicInBox

        public bool ContainsRelicsInBox()
        {
            if (RelicsInBox.Contains())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Compares the enum's string form against every slot, so the relic is found at any
        /// position.
        /// </summary>
        public bool ContainsRelicsInBox(RelicNames relicName)
        {
            if (RelicsInBox.Contains(relicName.ToString()))
            {
                return true;
            }

            return false;
        }

        public RelicNames FindRelicInBox(int index)
        {
            return RelicsInBox.FindNameAt<RelicNames>(index);
        }

        public void RegisterRelicInBox(int index, RelicNames relicName)
        {
            if (RelicsInBox.TrySetName(index, relicName.ToString()))
            {
                Log.Info(LogTags.Relic, $"(GameData) 상자 유물({index + 1})번째 후보({relicName.ToLogString()})를 등록합니다.");
            }
            else
            {
                // Reached when Names is null or index is past the last slot.
                Log.Warning(LogTags.Relic, $"(GameData) 상자 유물({index + 1})번째 후보({relicName.ToLogString()})를 등록할 수 없습니다.");
            }
        }

        public void ClearAllRelicsInBox()
        {
            RelicsInBox.Clear();

            Log.Info(LogTags.Relic, $"(GameData) 모든 상자 유물 후보를 초기화합니다.");
        }

        #endregion RelicInBox

        #region RelicForSale

        public bool ContainsSellingRelics()
        {
            if (RelicsForSale.Contains())
            {
                return true;
            }

            return false;
        }

        public bool ContainsSellingRelic(RelicNames relicName)
        {
            if (RelicsForSale.Contains(relicName.ToString()))
            {
                return true;
            }

            return false;
        }

        public RelicNames FindSellingRelic(int index)
        {
            return RelicsForSale.FindNameAt<RelicNames>(index);
        }

        public void RegisterSellingRelic(int index, RelicNames relicName)
        {
            if (RelicsForSale.TrySetName(index, relicName.ToString()))
            {
                Log.Info(LogTags.Relic, $"(GameData) 캠프 내 판매 유물({index + 1})번째 후보({relicName.ToLogString()})를 등록합니다.");
            }
            else
            {
                Log.Warning(LogTags.Relic, $"(GameData) 캠프 내 유물({index + 1})번째 후보({relicName.ToLogString()})를 등록할 수 없습니다.");
            }
        }

        /// <summary>
        /// Marks the slot "None", which makes ContainsSellingRelics false while the other slots
        /// keep their relics; the reroll count is kept.
        /// </summary>
        public void UnregisterSellingRelic(int index)
        {
            if (RelicsForSale.TryResetName(index))
            {
                Log.Info(LogTags.Relic, $"(GameData) 캠프 내 판매 유물({index + 1})번째 후보를 등록 해제합니다.");
            }
        }

        public void ClearSellingRelics()
        {
            RelicsForSale.Clear();

            Log.Info(LogTags.Relic, $"(GameData) 캠프 내 모든 판매 유물 후보를 초기화합니다.");
        }

        /// <summary>
        /// Example: with maxCount 2, a count of 2 already reports the maximum reached.
        /// </summary>
        public bool CheckMaxRelicRerollCountInCamp(int maxCount)
        {
            return RelicsForSale.RerollCount >= maxCount;
        }

        public void AddRelicRerollCountInCamp()
        {
            RelicsForSale.RerollCount++;
            Log.Info(LogTags.Relic, $"(GameData) 캠프 내 판매 유물을 갱신합니다. 갱신 횟수:({RelicsForSale.RerollCount}).");
        }

        public void ResetRerollCountOfSellingRelics()
        {
            RelicsForSale.RerollCount = 0;

            Log.Info(LogTags.Relic, $"(GameData) 캠프 내 판매 유물의 갱신 횟수를 초기화합니다. 갱신 횟수:({RelicsForSale.RerollCount}).");
        }

        /// <summary>
        /// 배제할 유물 후보
        /// </summary>
        public void ExcludeRelics(ref System.Collections.Generic.List<RelicNames> relicList)
        {
            // Removes from relicList each relic currently held in a RelicsForSale slot, changing
            // the caller's list in place; List.Remove drops only the first occurrence of each.
            if (RelicsForSale != null)
            {
                if (RelicsForSale.Names.IsValidArray())
                {
                    RelicNames[] temp = RelicsForSale.Names.ConvertTo<RelicNames>();
                    for (int i = 0; i < temp.Length; i++)
                    {
                        if (relicList.Contains(temp[i]))
                        {
                            relicList.Remove(temp[i]);
                            Log.Info(LogTags.Relic, "(GameData) 드랍할 수 있는 유물에 후보 유물({0})을 삭제합니다.",
                                temp[i].ToLogString());
                        }
                    }
                }
            }
        }

        #endregion RelicForSale

        #region Skill

        /// <summary>
        /// True once any slot holds a skill: a fresh or cleared stock (empty slots) is not saved
        /// stock, while a saved stock may keep "None" in the slots that it locked.
        /// </summary>
        public bool ContainsSellingSkill()
        {
            if (SkillsForSale.Names == null)
            {
                return false;
            }

            SkillNames[] skillNames = SkillsForSale.Names.ConvertTo<SkillNames>();
            // Unlike the Contains() wrappers, one skill anywhere is enough; Array.Exists stops at
            // the first slot that is not SkillNames.None.
            if (Array.Exists(skillNames, skillName => skillName != SkillNames.None))
            {
                return true;
            }

            return false;
        }

        public SkillNames FindSellingSkill(int index)
        {
            return SkillsForSale.FindNameAt<SkillNames>(index);
        }

        public void RegisterSellingSkill(int index, SkillNames skillName)
        {
            // An out-of-range index leaves the slots unchanged and logs nothing.
            if (SkillsForSale.TrySetName(index, skillName.ToString()))
            {
                Log.Info(
                    LogTags.GameData,
                    $"[Skill] 캠프 내 판매 기술 ({index + 1})번째 후보 ({skillName.ToLogString()})를 등록합니다.");
            }
        }

        public void UnregisterSellingSkill(int index)
        {
            // Marks the slot "None" and keeps the reroll count, so ContainsSellingSkill stays true
            // while another slot still holds a skill.
            if (SkillsForSale.TryResetName(index))
            {
                Log.Info(LogTags.GameData, $"[Skill] 캠프 내 판매 기술 ({index + 1})번째 후보를 등록 해제합니다.");
            }
        }

        public void ClearSellingSkills()
        {
            SkillsForSale.Clear();

            Log.Info(LogTags.GameData, $"[Skill] 캠프 내 모든 판매 기술 후보를 초기화합니다.");
        }

        /// <summary>
        /// Same greater-or-equal test as the other reroll limits: a count equal to maxCount already
        /// counts as reached.
        /// </summary>
        public bool CheckMaxRerollCountOfSellingSkill(int maxCount)
        {
            return SkillsForSale.RerollCount >= maxCount;
        }

        public void AddRerollCountOfSellingSkill()
        {
            SkillsForSale.RerollCount++;
            Log.Info(LogTags.GameData, $"[Relic] 캠프 내 판매 기술을 갱신합니다. 갱신 횟수:({SkillsForSale.RerollCount}).");
        }

        public void ResetRerollCountOfSellingSkill()
        {
            SkillsForSale.RerollCount = 0;

            Log.Info(LogTags.GameData, $"[Skill] 캠프 내 판매 기술의 갱신 횟수를 초기화합니다. 갱신 횟수:({SkillsForSale.RerollCount}).");
        }

        #endregion Skill

        #region SoulGem

        /// <summary>
        /// Requires every box slot to hold a real name, not just one.
        /// </summary>
        public bool ContainsSoulGemsInBox()
        {
            if (SoulGemsInBox.Contains())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Matches the gem's string form against any slot.
        /// </summary>
        public bool ContainsSoulGemsInBox(SoulGemNames soulGemName)
        {
            if (SoulGemsInBox.Contains(soulGemName.ToString()))
            {
                return true;
            }

            return false;
        }

        public SoulGemNames FindSoulGemInBox(int index)
        {
            return SoulGemsInBox.FindNameAt<SoulGemNames>(index);
        }

        /// <summary>
        /// Returns right after a successful set; otherwise a warning is logged because Names is
        /// null or index is past the last slot.
        /// </summary>
        public void RegisterSoulGemInBox(int index, SoulGemNames soulGemName)
        {
            if (SoulGemsInBox.TrySetName(index, soulGemName.ToString()))
            {
                Log.Info(LogTags.SoulGem, $"[GameData] 상자 영혼 보석({index + 1})번째 후보({soulGemName.ToLogString()})를 등록합니다.");
                return;
            }

            Log.Warning(LogTags.SoulGem, $"[GameData] 상자 영혼 보석({index + 1})번째 후보({soulGemName.ToLogString()})를 등록할 수 없습니다.");
        }

        /// <summary>
        /// Also zeroes the pool's reroll count and clears its sold-out flag.
        /// </summary>
        public void ClearAllSoulGemsInBox()
        {
            SoulGemsInBox.Clear();

            Log.Info(LogTags.SoulGem, $"[GameData] 모든 상자 영혼 보석 후보를 초기화합니다.");
        }

        #endregion SoulGem
    }
}
