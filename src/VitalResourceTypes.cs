/*
 * Vital resource kinds: life, barrier, mana, berserk, energy, generic and numbered resources, and
 * skill points.
 */
namespace ObmeRix
{
    public enum VitalResourceTypes
    {
        None,

        Life,
        Barrier,
        Mana,
        Berserk,
        Energy,
        Resource,

        Resource1,
        Resource2,
        Resource3,
        Resource4,
        SkillPoint,
    }
}
