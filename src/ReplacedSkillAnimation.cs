/*
 * Skill animation variant that switches on when its owner meets any of three conditions: knowing a
 * given skill, having a given stat, or having any stat from a list. Validate turns the serialized
 * name strings into enum values, and Refresh writes the enums back as strings, keeping both forms
 * in step. RefreshActive must be called to update IsActive. It tests the conditions in order and
 * stops at the first one that holds.
 */
using System;
using BeldeRen;

namespace ObmeRix
{
    [Serializable]
    public class ReplacedSkillAnimation : SkillAnimation
    {
        /// <summary>
        /// Only set by RefreshActive, and false until the first call.
        /// </summary>
        public bool IsActive { get; set; }

        public SkillNames ConditionSkillName;
        public string     ConditionSkillNameString;

        public StatNames ConditionStatName;
        public string    ConditionStatNameString;

        public StatNames[] ConditionStatNames;
        public string[]    ConditionStatNameStrings;

        public override void Validate()
        {
            base.Validate();
            // Each string is converted into its enum field after the base class converts
            // SkillName.
            TSEnumEx.ConvertTo(ref ConditionSkillName, ConditionSkillNameString);
            TSEnumEx.ConvertTo(ref ConditionStatName,  ConditionStatNameString);
            TSEnumEx.ConvertTo(ref ConditionStatNames, ConditionStatNameStrings);
        }

        public override void Refresh()
        {
            base.Refresh();

            // None is skipped so an unset enum does not overwrite the stored string.
            if (ConditionSkillName != SkillNames.None)
            {
                ConditionSkillNameString = ConditionSkillName.ToString();
            }

            if (ConditionStatName != StatNames.None)
            {
                ConditionStatNameString = ConditionStatName.ToString();
            }

            // The array works the same way and is only copied when IsValid passes.
            if (ConditionStatNames.IsValid())
            {
                ConditionStatNameStrings = ConditionStatNames.GetStringArray();
            }
        }

        public void RefreshActive(TSCharacter owner)
        {
            // 조건 검사 (기술을 보유하고 있다면)
            var result = RefreshActiveForSkill(owner);
            if (result == true)
            {
                IsActive = true;
                return;
            }

            // 조건 검사 (능력치를 1개 보유하고 있다면)
            result = RefreshActiveForStat(owner);
            if (result == true)
            {
                IsActive = true;
                return;
            }

            // 조건 검사 (능력치를 배열중에 1개 보유하고 있다면)
            result = RefreshActiveForStats(owner);
            if (result == true)
            {
                IsActive = true;
                return;
            }

            // Reached only when all three checks fail, including when every condition is left
            // unset.
            IsActive = false;
        }

        public bool RefreshActiveForSkill(TSCharacter owner)
        {
            if (ConditionSkillName != SkillNames.None)
            {
                // A level above zero counts as knowing the skill, while zero or below does not.
                var level = owner.Skill.FindLevel(ConditionSkillName);
                if (level > 0)
                {
                    Log.Info(LogTags.Skill,
                        $"대체 기술 애니메이션({AnimationName})을 활성화합니다. 조건 기술 이름:({ConditionSkillName})");
                    return true;
                }
            }

            return false;
        }

        public bool RefreshActiveForStat(TSCharacter owner)
        {
            if (ConditionStatName != StatNames.None)
            {
                // Presence of the key is enough, and the stat's value is not examined.
                if (owner.Stat.ContainsKey(ConditionStatName))
                {
                    Log.Info(LogTags.Skill,
                        $"대체 기술 애니메이션({AnimationName})을 활성화합니다. 조건 능력치 이름:({ConditionStatName})");
                    return true;
                }
            }

            return false;
        }

        public bool RefreshActiveForStats(TSCharacter owner)
        {
            if (ConditionStatNames.IsValid())
            {
                // The first listed stat the owner has wins, and later ones are neither checked nor
                // logged.
                for (int i = 0; i < ConditionStatNames.Length; i++)
                {
                    if (owner.Stat.ContainsKey(ConditionStatNames[i]))
                    {
                        Log.Info(LogTags.Skill,
                            $"대체 기술 애니메이션({AnimationName})을 활성화합니다. 조건 능력치 이름:({ConditionStatNames[i]})");
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
