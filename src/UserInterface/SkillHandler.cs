using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Setting;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Skill values as the skill details panels show them, for any level of a skill (the skill
    /// itself computes them only for its current level).
    /// </summary>
    public class SkillHandler
    {
        /// <summary>
        /// The cooldown of skillData at level, shortened by the player's CooldownTimeReductionRate
        /// (plus the category's own rate for power, ultimate and dash skills), the way SkillEntity
        /// computes it. IgnoreCooldownTime and the no-cooldown cheat make it zero.
        /// </summary>
        public float GetCooldownTime(PlayerCharacter player, SkillData skillData, int level)
        {
            if (skillData == null)
            {
                return 0f;
            }

            if (Singleton<GameSetting>.Instance.Cheat.NoCooldownTime)
            {
                return 0f;
            }

            float cooldown = skillData.Cooldown.GetValueByLevel(skillData.CooldownByLevel, Mathf.Max(1, level));
            if (player == null || player.Stat == null)
            {
                return Mathf.Max(0f, cooldown);
            }

            if (player.Stat.FindValueToInt(StatNames.IgnoreCooldownTime) == 1)
            {
                return 0f;
            }

            float reductionRate = player.Stat.FindValue(StatNames.CooldownTimeReductionRate);
            switch (skillData.Category)
            {
                case SkillCategories.Power:
                    reductionRate += player.Stat.FindValue(StatNames.PowerSkillCooldownTimeReductionRate);
                    break;
                case SkillCategories.Ultimate:
                    reductionRate += player.Stat.FindValue(StatNames.UltimateSkillCooldownTimeReductionRate);
                    break;
                case SkillCategories.Dash:
                    reductionRate += player.Stat.FindValue(StatNames.DashCooldownTimeReductionRate);
                    break;
            }

            return Mathf.Max(0f, cooldown * (1f - Mathf.Clamp01(reductionRate)));
        }
    }
}
