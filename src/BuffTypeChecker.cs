/*
 * Extension predicates that sort buff types into heal and restore families. Each method lists its
 * members explicitly, so any buff type not listed returns false.
 */
using BeldeRen;

namespace ObmeRix
{
    public static class BuffTypeChecker
    {
        /// <summary>
        /// True only for the instant and over-time heal buffs; restore buffs are reported by
        /// IsRestore instead.
        /// </summary>
        public static bool IsHeal(this BuffTypes buffType)
        {
            switch (buffType)
            {
                case BuffTypes.InstantHeal:
                case BuffTypes.HealOverTime:
                    return true;
            }
            return false;
        }

        public static bool IsRestore(this BuffTypes buffType)
        {
            switch (buffType)
            {
                case BuffTypes.InstantRestore:
                case BuffTypes.RestoreOverTime:
                    return true;
            }
            return false;
        }
    }
}
