using ObmeRix.Data;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Skill values as the skill details panels show them, for any level of a skill.
    /// </summary>
    public class SkillHandler
    {
        public float GetCooldownTime(PlayerCharacter player, SkillData skillData, int level)
        {
            return SkillEntity.GetCooldownTime(player, skillData, level);
        }
    }
}
