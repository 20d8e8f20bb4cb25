/*
 * Ways a skill applies: Hitmark is 1, Passive 2, Buff 3.
 */
namespace ObmeRix
{
    public enum SkillApplications
    {
        None = 0,

        Hitmark = 1,
        Passive,
        Buff,
    }
}
