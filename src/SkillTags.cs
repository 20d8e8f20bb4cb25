/*
 * Skill tag values, Physical pinned at 1 and the rest following implicitly through Dash at 9.
 */
namespace ObmeRix
{
    public enum SkillTags
    {
        None = 0,

        Physical = 1,
        Magical,

        Movement,
        CrowdControl,

        Blood,

        Buff,
        Debuff,

        Link,

        Dash,
    }
}
