/*
 * Extension predicate that marks which potion counts as higher grade.
 */
namespace ObmeRix
{
    //================================================
    public static class PotionChecker
    {
        //================================================
        // 고급 체력 회복 포션을 사용하기 위해
        public static bool IsHigherPotion(this PotionNames potionName)
        {
            // Only PerfectHealingPotion qualifies; every other potion is treated as a regular one.
            if (potionName == PotionNames.PerfectHealingPotion)
            {
                return true;
            }
            return false;
        }
    }
}
