/*
 * Extension predicates that slice the damage-type enum into damage, instant or over-time damage,
 * magical damage, and heals. The sets overlap on purpose. Every damage type except PercentHp
 * belongs to exactly one of IsInstantDamage or IsDamageOverTime, while PercentHp belongs to both.
 * The magical sets are the damage sets without the two physical types. The two heal types are in
 * no damage set. Example: FireOverTime is damage, over time and magical, but not instant and not
 * instant magical.
 */
namespace ObmeRix
{
    public static class HitmarkEnumChecker
    {
        /// <summary>
        /// 데미지 [Instant / Over Time]
        /// </summary>
        public static bool IsDamage(this DamageTypes key)
        {
            // Thirteen types: six elements in instant and over-time forms plus PercentHp.
            switch (key)
            {
                case DamageTypes.Physical:
                case DamageTypes.PhysicalOverTime:
                case DamageTypes.Fire:
                case DamageTypes.FireOverTime:
                case DamageTypes.Cold:
                case DamageTypes.ColdOverTime:
                case DamageTypes.Poison:
                case DamageTypes.PoisonOverTime:
                case DamageTypes.Lightning:
                case DamageTypes.LightningOverTime:
                case DamageTypes.Electric:
                case DamageTypes.ElectricOverTime:
                case DamageTypes.PercentHp:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// PercentHp is listed here and also in IsInstantDamage, so code branching on these two
        /// checks in turn sees it in whichever branch it tests first.
        /// </summary>
        public static bool IsDamageOverTime(this DamageTypes key)
        {
            switch (key)
            {
                case DamageTypes.PhysicalOverTime:
                case DamageTypes.FireOverTime:
                case DamageTypes.ColdOverTime:
                case DamageTypes.PoisonOverTime:
                case DamageTypes.LightningOverTime:
                case DamageTypes.ElectricOverTime:
                case DamageTypes.PercentHp:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 데미지 [Instant]
        /// </summary>
        public static bool IsInstantDamage(this DamageTypes key)
        {
            // Example: Physical passes here but fails IsInstantMagical and IsMagical.
            switch (key)
            {
                case DamageTypes.Physical:
                case DamageTypes.Fire:
                case DamageTypes.Cold:
                case DamageTypes.Poison:
                case DamageTypes.Lightning:
                case DamageTypes.Electric:
                case DamageTypes.PercentHp:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Same set as IsInstantDamage minus Physical.
        /// </summary>
        public static bool IsInstantMagical(this DamageTypes key)
        {
            switch (key)
            {
                case DamageTypes.Fire:
                case DamageTypes.Cold:
                case DamageTypes.Poison:
                case DamageTypes.Lightning:
                case DamageTypes.Electric:
                case DamageTypes.PercentHp:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Equals IsDamage minus Physical and PhysicalOverTime.
        /// </summary>
        public static bool IsMagical(this DamageTypes key)
        {
            switch (key)
            {
                case DamageTypes.Fire:
                case DamageTypes.FireOverTime:
                case DamageTypes.Cold:
                case DamageTypes.ColdOverTime:
                case DamageTypes.Poison:
                case DamageTypes.PoisonOverTime:
                case DamageTypes.Lightning:
                case DamageTypes.LightningOverTime:
                case DamageTypes.Electric:
                case DamageTypes.ElectricOverTime:
                case DamageTypes.PercentHp:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// 회복 [Instant / Over Time]
        /// </summary>
        public static bool IsHeal(this DamageTypes key)
        {
            // Heal and HealOverTime fail every damage predicate above, so a caller can branch on
            // damage and heal without overlap.
            switch (key)
            {
                case DamageTypes.HealOverTime:
                case DamageTypes.Heal:
                    return true;
            }
            return false;
        }
    }
}
