/*
 * Keeps the player's essences in five slots chosen by essence type, and applies or withdraws each
 * essence's stats and skill. Essences is the runtime enum array and is not serialized;
 * EssencesString mirrors it slot by slot for saving, and OnLoadGameData rebuilds Essences from it.
 * AddEssence picks a slot from the essence type, strips the effects of whatever essence sat there,
 * stores the new one and applies its effects, while RemoveEssence empties a slot in the same way.
 * AddEffects re-applies all stored essences but skips one-time stats, so it suits a state restored
 * from a save.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    [System.Serializable]
    public class VCharacterEssence
    {
        // <변수-선언>
        [System.NonSerialized]
        public EssenceNames[] Essences = new EssenceNames[5];
        /// <summary>
        /// Written alongside Essences at every slot change so the saved strings describe the same
        /// slots.
        /// </summary>
        public string[] EssencesString = new string[5];

        // <함수-초기화>
        public static VCharacterEssence CreateDefault()
        {
            VCharacterEssence element = new VCharacterEssence();
            // Clear replaces both arrays, so a new instance starts with five empty slots.
            element.Clear();

            return element;
        }

        public void OnLoadGameData()
        {
            TSEnumEx.ConvertTo(ref Essences, EssencesString);
        }

        public bool Contains(EssenceNames essenceName)
        {
            // None is never reported as held, even though empty slots contain None.
            if (essenceName == EssenceNames.None || Essences == null)
            {
                return false;
            }

            for (int i = 0; i < Essences.Length; i++)
            {
                if (Essences[i] == essenceName)
                {
                    return true;
                }
            }

            return false;
        }

        public EssenceNames FindAt(int index)
        {
            // An index at or past the array length returns None instead of throwing.
            if (Essences != null && Essences.Length > index)
            {
                return Essences[index];
            }

            return EssenceNames.None;
        }

        // <함수-설정/갱신>
        public void AddEssence(EssenceNames essenceName)
        {
            // Looks up a data clone by name and hands it to the overload below.
            AddEssence(JsonDataManager.FindEssenceDataClone(essenceName));
        }

        // <함수-설정/갱신>
        public void AddEssence(EssenceData essenceData)
        {
            // The slot depends on type: Life goes to 0, Light to 1, Transcendence to 2 and any
            // other type to 3, so this method never writes slot 4. Example: a Light essence
            // replaces whatever was in slot 1.
            int index = 0;
            switch (essenceData.Type)
            {
                case EssenceTypes.Life: { index = 0; } break;
                case EssenceTypes.Light: { index = 1; } break;
                case EssenceTypes.Transcendence: { index = 2; } break;
                default: { index = 3; } break;
            }

            if (Essences.Length <= index)
            {
                return;
            }

            // The old occupant's effects are removed using current data for it; if that lookup
            // fails, its stats and skill remain on the player.
            if (Essences[index] != EssenceNames.None)
            {
                EssenceData findEssenceData = JsonDataManager.FindEssenceDataClone(Essences[index]);
                if (DataValidator.IsValid(findEssenceData))
                {
                    RemoveEssenceStats(findEssenceData);
                    RemoveEssenceSkill(findEssenceData);
                }
            }

            // The slot is written before validation, so an essenceData that fails validation still
            // occupies the slot but applies no effects and sends no event.
            Essences[index] = essenceData.Name;
            EssencesString[index] = essenceData.Name.ToString();

            if (DataValidator.IsValid(essenceData) == false)
            {
                return;
            }

            Log.Info(LogTags.Essence, "획득한 정수(" + StringGetter.GetString(essenceData.Name) + ")를 등록합니다.");

            // Passing false means one-time stats are granted when the essence is acquired.
            AddEssenceStats(essenceData, false);
            AddEssenceSkill(essenceData);

            GlobalEvent.Send(GlobalEventType.PLAYER_CHARACTER_GAIN_ESSENCE);
        }

        // <함수-설정/갱신>
        public void RemoveEssence(int index)
        {
            // An out-of-range index is ignored, and the slot is emptied whether or not its data
            // could be found.
            if (Essences.Length <= index)
            {
                return;
            }

            if (Essences[index] != EssenceNames.None)
            {
                EssenceData essenceData = JsonDataManager.FindEssenceDataClone(Essences[index]);
                if (DataValidator.IsValid(essenceData))
                {
                    RemoveEssenceStats(essenceData);
                    RemoveEssenceSkill(essenceData);
                }
            }

            Essences[index] = EssenceNames.None;
            EssencesString[index] = null;
        }

        // <함수-설정/갱신>
        private void AddEssenceStats(EssenceData essenceData, bool ignoreOnceStat)
        {
            if (DataValidator.IsValid(essenceData) == false)
            {
                return;
            }

            StatData stat;
            StatModifier modifier;

            for (int i = 0; i < essenceData.Stats.Length; i++)
            {
                if (essenceData.Stats[i] == StatNames.None)
                {
                    break;
                }

                stat = JsonDataManager.FindStatDataClone(essenceData.Stats[i]);

                if (ignoreOnceStat && stat.Mod == StatModType.Once)
                {
                    continue;
                }

                VStat eatingStat = new VStat()
                {
                    Name = essenceData.Stats[i],
                    NameString = essenceData.Stats[i].ToString(),
                };

                modifier = new StatModifier(essenceData.StatValues[i], stat.Mod);
                eatingStat.AddModifier(modifier);
                eatingStat.AddStatToCharacter(Singleton<CharacterManager>.Instance.Player);

                Log.Info(LogTags.Essence, $"획득한 정수({StringGetter.GetString(essenceData.Name)})의 능력치({eatingStat.Name}, {modifier.GetValueString()})를 추가합니다.");
            }
        }

        // <함수-설정/갱신>
        private void AddEssenceSkill(EssenceData essenceData)
        {
            if (DataValidator.IsValid(essenceData) == false)
            {
                return;
            }

            // With no selected character the skill is not learned, though any stats were already
            // applied.
            VCharacter vCharacter = GameApp.GetSelectedCharacter();
            if (vCharacter == null)
            {
                return;
            }

            SkillData skillData = JsonDataManager.FindSkillDataClone(essenceData.Skill);
            if (DataValidator.IsValid(skillData))
            {
                Log.Info(LogTags.Essence, "획득한 정수(" + StringGetter.GetString(essenceData.Name) + ")의 기술(" + essenceData.Skill.ToLogString() + ")를 적용합니다.");
                vCharacter.Skill.Learn(skillData);
            }
        }

        // <함수-설정/갱신>
        private void RemoveEssenceStats(EssenceData essenceData)
        {
            // Removes every entry of Stats by name and configured value, and only while a player
            // exists.
            for (int i = 0; i < essenceData.Stats.Length; i++)
            {
                if (Singleton<CharacterManager>.Instance.Player != null)
                {
                    Singleton<CharacterManager>.Instance.Player.Stat.Remove(essenceData.Stats[i], essenceData.StatValues[i]);

                    Log.Info(LogTags.Essence, $"획득한 정수({StringGetter.GetString(essenceData.Name)})의 능력치({essenceData.Stats[i]})를 삭제합니다.");
                }
            }
        }

        // <함수-설정/갱신>
        private void RemoveEssenceSkill(EssenceData essenceData)
        {
            if (DataValidator.IsValid(essenceData) == false)
            {
                return;
            }

            VCharacter vCharacter = GameApp.GetSelectedCharacter();
            if (vCharacter == null)
            {
                return;
            }

            Log.Info(LogTags.Essence, "획득한 정수(" + StringGetter.GetString(essenceData.Name) + ")의 기술(" + essenceData.Skill.ToLogString() + ")를 삭제합니다.");
            vCharacter.Skill.Remove(essenceData.Skill);
        }
        
        // <함수-초기화>
        public void Clear()
        {
            Essences = new EssenceNames[5];
            EssencesString = new string[5];
        }

        /// <summary>
        /// Re-applies every filled slot from current data with ignoreOnceStat set to true, so
        /// one-time stat bonuses are not granted again; skills are learned again as well.
        /// </summary>
        public void AddEffects()
        {
            if (Essences != null)
            {
                Log.Info(LogTags.Essence, "내가 가진 정수의 효과를 적용합니다.");

                for (int i = 0; i < Essences.Length; i++)
                {
                    if (Essences[i] != EssenceNames.None)
                    {
                        EssenceData essenceData = JsonDataManager.FindEssenceDataClone(Essences[i]);
                        if (DataValidator.IsValid(essenceData))
                        {
                            AddEssenceStats(essenceData, true);
                            AddEssenceSkill(essenceData);
                        }
                    }
                }
            }
        }
    }
}
