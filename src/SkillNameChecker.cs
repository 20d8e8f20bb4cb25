/*
 * Extension predicate that marks which skills are default attacks.
 */
using BeldeRen;

namespace ObmeRix
{
    public static class SkillNameChecker
    {
        public static bool IsDefaultAttack(this SkillNames skillName)
        {
            // Both the physical and the magical weapon attack count as the default attack.
            if (skillName == SkillNames.MagicalWeaponAttack ||
                skillName == SkillNames.WeaponAttack)
            {
                return true;
            }

            return false;
        }
    }
}
