using BeldeRen;

namespace ObmeRix.Projectiles
{
    /// <summary>
    /// A skill a character has, as its projectiles see it: the skill's name and its level, 0 while
    /// the skill is not learned. SkillEntity is the character's working skill.
    /// </summary>
    public abstract class Skill : XBehaviour
    {
        public SkillNames Name { get; protected set; }

        public int Level { get; protected set; }
    }
}
