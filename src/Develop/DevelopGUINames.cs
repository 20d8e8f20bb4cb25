/*
 * Names the developer GUI panels, with None as the default zero value.
 */
namespace ObmeRix.Develop
{
    public enum DevelopGUINames
    {
        None,

        Console,
        Character,
        Area,
        Item,
        Setting,
        Quest,
        DPS,
        Skill,
    }
}
