/*
 * How a skill is used, numbered implicitly from Instant at 1 to SelectActive at 5.
 */
namespace ObmeRix
{
    public enum SkillUseTypes
    {
        None = 0,

        Instant,

        Passive,

        Active,

        SelectPassive,

        SelectActive,
    }
}
