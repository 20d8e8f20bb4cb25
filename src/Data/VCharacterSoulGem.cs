/*
 * Tracks which soul gems the player holds and how many of each, and puts their stat modifiers and
 * skills on the player or takes them off. A pickup goes through Register, which raises the gem's
 * Count (or adds it at 1) and then adds one level of stats plus the skill. ApplyEffectsOfSoulGems
 * reapplies every held gem at its full Count, and Unregister takes a gem's stats and skill off
 * before dropping its entry. Only names and counts live in SoulGems; gem data is fetched again
 * from JsonDataManager as a clone when needed. After loading, OnLoadGameData must run before
 * Register or Unregister, because those match on Name, which is not serialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    [Serializable]
    public class VCharacterSoulGem
    {
        /// <summary>
        /// One entry per gem name, and Count acts as the gem's level that scales its stats.
        /// Register keeps names unique by raising Count instead of adding a duplicate.
        /// </summary>
        public List<VSoulGem> SoulGems = new List<VSoulGem>();

        public static VCharacterSoulGem CreateDefault()
        {
            var newData = new VCharacterSoulGem();

            newData.UnregisterAll();

            return newData;
        }

        /// <summary>
        /// Restores each entry's enum Name from its saved NameString; run this after loading and
        /// before anything matches on Name.
        /// </summary>
        public void OnLoadGameData()
        {
            for (int i = 0; i < SoulGems.Count; i++)
            {
                SoulGems[i].OnLoadGameData();
            }
        }

        #region API : AddSoulGemStats / Remove

        public void Register(SoulGemNames soulGemName)
        {
            // 1. 영혼보석을 추가합니다.
            SoulGemData soulGemData = JsonDataManager.FindSoulGemDataClone(soulGemName);
            Register(soulGemData);
        }

        public void Register(SoulGemData soulGemData)
        {
            // Invalid data is ignored: no count change, no stats, no skill, no event.
            if (!DataValidator.IsValid(soulGemData))
            {
                return;
            }

            // 1. 가지고 있는 영혼보석을 확인
            bool isContained = false;
            // A second pickup of a gem already held turns its Count from 1 into 2 here instead of
            // adding another entry.
            for (int i = 0; i < SoulGems.Count; i++)
            {
                if (SoulGems[i].Name == soulGemData.Name)
                {
                    SoulGems[i].Count++;
                    isContained = true;
                    break;
                }
            }

            if (!isContained)
            {
                // NameString is filled alongside Name because only NameString is serialized.
                SoulGems.Add(new VSoulGem { Name = soulGemData.Name, NameString = soulGemData.Name.ToString(), Count = 1 });
            }

            // 2. 영혼보석의 스텟을 추가합니다.
            if (DataValidator.IsValid(soulGemData))
            {
                Log.Info(LogTags.SoulGem,
                    "획득한 영혼 보석(" + StringGetter.GetString(soulGemData.Name) + ")를 등록합니다.");
                // Adds one level's worth only, since earlier levels are already on the player;
                // Once-type stats are applied here, unlike in ApplyEffectsOfSoulGems.
                AddSoulGemStats(soulGemData, 1, ignoreOnceStat: false);
                AddSoulGemSkill(soulGemData, 1);

                GlobalEvent.Send(GlobalEventType.PLAYER_CHARACTER_GAIN_SOUL_GEM);
            }
        }

        /// <summary>
        /// Stats are removed before the entry, because RemoveSoulGemStats reads the gem's Count
        /// through FindCount and would fall back to 1 once the entry is gone.
        /// </summary>
        public void Unregister(SoulGemNames soulGemName)
        {
            // 1. 가지고 있는 영혼보석을 확인합니다.
            for (int i = 0; i < SoulGems.Count; i++)
            {
                if (SoulGems[i].Name == soulGemName)
                {
                    // 2. 영혼보석의 스텟을 제거합니다.
                    SoulGemData soulGemData = JsonDataManager.FindSoulGemDataClone(soulGemName);
                    if (DataValidator.IsValid(soulGemData))
                    {
                        // The removal below takes off all Count levels the gem added.
                        RemoveSoulGemStats(soulGemData);
                        RemoveSoulGemSkill(soulGemData);
                    }

                    // 3. 가지고 있는 영혼보석을 제거합니다.
                    SoulGems.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Clears the list only; stats and skills already on the player are left as they are.
        /// </summary>
        public void UnregisterAll()
        {
            // 1. 가지고 있는 영혼보석을 제거합니다.
            SoulGems.Clear();
        }

        // 영혼보석의 스텟 = (영혼보석 기본 스텟 * 영혼보석의 레벨)
        private void AddSoulGemStats(SoulGemData soulGemData, int level, bool ignoreOnceStat)
        {
            // Builds one VStat per listed stat, with a single modifier of StatValues[i] * level,
            // and adds it to the CharacterManager player.
            if (DataValidator.IsValid(soulGemData))
            {
                for (int soulGemStatIndex = 0; soulGemStatIndex < soulGemData.Stats.Length; soulGemStatIndex++)
                {
                    // A stat enum whose value is 0 ends the list, so entries after it are not
                    // read.
                    if ((int)soulGemData.Stats[soulGemStatIndex] == 0) { break; }

                    StatData statData = JsonDataManager.FindStatDataClone(soulGemData.Stats[soulGemStatIndex]);

                    // With ignoreOnceStat true, as in ApplyEffectsOfSoulGems, Once-type stats are
                    // skipped so they are not granted again.
                    if (ignoreOnceStat && statData.Mod == StatModType.Once)
                    {
                        continue;
                    }

                    var stat = new VStat
                    {
                        Name = soulGemData.Stats[soulGemStatIndex],
                        NameString = soulGemData.Stats[soulGemStatIndex].ToString()
                    };

                    // Example: a base value of 5 at level 3 gives one modifier of 15, not three
                    // modifiers of 5.
                    var modifier = new StatModifier(soulGemData.StatValues[soulGemStatIndex] * level, statData.Mod);
                    stat.AddModifier(modifier);
                    stat.AddStatToCharacter(Singleton<CharacterManager>.Instance.Player);

                    Log.Info(LogTags.SoulGem,
                        $"획득한 영혼 보석({StringGetter.GetString(soulGemData.Name)})의 능력치({stat.Name}, {modifier.GetValueString()})를 추가합니다.");
                }
            }
        }

        /// <summary>
        /// Grants the gem's skill to the selected character at the given level; nothing happens
        /// without a selected character or with invalid skill data.
        /// </summary>
        private void AddSoulGemSkill(SoulGemData soulGemData, int level)
        {
            if (DataValidator.IsValid(soulGemData))
            {
                // 영혼 보석이 스킬을 획득합니다.
                VCharacter player = GameApp.GetSelectedCharacter();
                if (player != null)
                {
                    SkillData skillData = JsonDataManager.FindSkillDataClone(soulGemData.Skill);
                    if (DataValidator.IsValid(skillData))
                    {
                        Log.Info(
                            LogTags.SoulGem,
                            "획득한 영혼 보석(" + StringGetter.GetString(soulGemData.Name) + ")의 기술(" +
                            soulGemData.Skill.ToLogString() + ")를 적용합니다.");
                        player.Skill.Purchase(skillData, level);
                    }
                }
            }
        }

        private void RemoveSoulGemStats(SoulGemData soulGemData)
        {
            // Defaults to 1, so a gem missing from the list still has one level removed.
            int count = FindCount(soulGemData.Name.ToString(), 1);
            for (int i = 0; i < soulGemData.Stats.Length; i++)
            {
                if (Singleton<CharacterManager>.Instance.Player != null)
                {
                    // Each pickup since the player was made added one level (Register); the levels
                    // before it came as one modifier of StatValues * level (ApplyEffectsOfSoulGems).
                    StatSystem stat = Singleton<CharacterManager>.Instance.Player.Stat;
                    // Example: Count 3, made of a level-2 modifier from ApplyEffectsOfSoulGems
                    // plus one later pickup. At level 3 the single amount is removed and the value
                    // changes. At level 2 removing a single amount changes nothing, so the
                    // combined amount of base * 2 is removed and the loop ends.
                    for (int level = count; level > 0; level--)
                    {
                        float value = stat.FindValue(soulGemData.Stats[i]);
                        stat.Remove(soulGemData.Stats[i], soulGemData.StatValues[i]);
                        if (value == stat.FindValue(soulGemData.Stats[i]))
                        {
                            stat.Remove(soulGemData.Stats[i], soulGemData.StatValues[i] * level);
                            break;
                        }
                    }
                    Log.Info(
                        LogTags.SoulGem,
                        $"획득한 영혼 보석({StringGetter.GetString(soulGemData.Name)})의 능력치({soulGemData.Stats[i]})를 삭제합니다.");
                }
            }
        }

        private void RemoveSoulGemSkill(SoulGemData soulGemData)
        {
            if (DataValidator.IsValid(soulGemData))
            {
                // 영혼 보석의 스킬을 제거합니다.
                VCharacter player = GameApp.GetSelectedCharacter();
                if (player != null)
                {
                    Log.Info(
                        LogTags.SoulGem,
                        "획득한 영혼 보석(" + StringGetter.GetString(soulGemData.Name) + ")의 기술(" +
                        soulGemData.Skill.ToLogString() + ")를 삭제합니다.");
                    player.Skill.Remove(soulGemData.Skill);
                }
            }
        }

        #endregion API : AddSoulGemStats / Remove

        #region API : Ports To Other Projects

        /// <summary>
        /// 가지고 있는 영혼보석의 개수를 찾습니다.
        /// </summary>
        public int FindCount(string soulGemName, int defaultCount = 0)
        {
            // Matches on NameString, so it works even before OnLoadGameData restores Name; returns
            // the first match's Count, or defaultCount when the gem is not held.
            if (DataValidator.IsValid(SoulGems))
            {
                for (int i = 0; i < SoulGems.Count; i++)
                {
                    if (SoulGems[i].NameString == soulGemName)
                    {
                        return SoulGems[i].Count;
                    }
                }
            }

            return defaultCount;
        }

        /// <summary>
        /// 해당 영혼보석능력치의 값 (영혼보석 기본 스텟 * 영혼보석의 레벨)을 문자열로 반환합니다.
        /// </summary>
        public string[] GetStatValues(string soulGemName)
        {
            // A null list gives null; a gem that is not held gives an empty array.
            if (SoulGems == null)
            {
                return null;
            }

            var list = new List<string>();
            {
                for (int i = 0; i < SoulGems.Count; i++)
                {
                    if (SoulGems[i].NameString != soulGemName)
                    {
                        continue;
                    }

                    SoulGemData soulGemData = JsonDataManager.FindSoulGemDataClone(SoulGems[i].Name);

                    if (DataValidator.IsValid(soulGemData))
                    {
                        for (int statIndex = 0; statIndex < soulGemData.Stats.Length; statIndex++)
                        {
                            if ((int)soulGemData.Stats[statIndex] == 0) { break; }

                            // Example: a base value of 2.5 with Count 4 is reported as the string
                            // for 10.
                            float val = soulGemData.StatValues[statIndex] * SoulGems[i].Count;
                            list.Add(val.GetValueString());
                        }
                    }
                }
            }

            return list.ToArray();
        }

        #endregion API : Ports To Other Projects

        #region API : SoulGem

        /// <summary>
        /// 보유하고 있는 영혼 보석의 효과를 모두 적용합니다.
        /// </summary>
        public void ApplyEffectsOfSoulGems()
        {
            // Each held gem goes on at its full Count as one modifier per stat, skipping Once-type
            // stats, and its skill is granted at that same level.
            if (SoulGems != null)
            {
                Log.Info(LogTags.SoulGem, "내가 가진 영혼 보석의 효과를 모두 적용합니다. 보석의 수: {0}", SoulGems.Count);
                for (int i = 0; i < SoulGems.Count; i++)
                {
                    SoulGemData soulGemData = JsonDataManager.FindSoulGemDataClone(SoulGems[i].Name);
                    if (DataValidator.IsValid(soulGemData))
                    {
                        Log.Info(LogTags.SoulGem, "영혼 보석({0},LV:{1})의 효과를 적용합니다.", SoulGems[i].Name, SoulGems[i].Count);
                        AddSoulGemStats(soulGemData, SoulGems[i].Count, ignoreOnceStat: true);
                        AddSoulGemSkill(soulGemData, SoulGems[i].Count);
                    }
                }
            }
        }

        #endregion API : SoulGem
    }

    [Serializable]
    public class VSoulGem
    {
        /// <summary>
        /// Not serialized; OnLoadGameData rebuilds it from NameString.
        /// </summary>
        [NonSerialized] public SoulGemNames Name;

        public string NameString;
        public int Count;

        public void OnLoadGameData()
        {
            TSEnumEx.ConvertTo(ref Name, NameString, false);
        }
    }
}
