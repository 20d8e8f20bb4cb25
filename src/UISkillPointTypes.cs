/*
 * Skill point kinds, level-up or item, after a None zero default.
 */
namespace ObmeRix
{
    public enum UISkillPointTypes
    {
        None,

        LevelUp,
        Item,
    }
}
