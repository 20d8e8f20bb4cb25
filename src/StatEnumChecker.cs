/*
 * Extension predicates on stat names and vital-cost types. IsReduceStat checks a fixed list of
 * reduction stats. IsPercent(StatNames) reads the modifier type from the JSON stat data, so its
 * answer follows the data rather than the enum. The VitalConsumeTypes overload is a fixed list of
 * percent-based costs.
 */
using BeldeRen;

namespace ObmeRix
{
    //=================================================
    public static class StatEnumChecker
    {
        /// <summary>
        /// Ten stats: the elemental and typed damage reductions and the status-chance reductions,
        /// including the combined TotalChancesReduce.
        /// </summary>
        public static bool IsReduceStat(this StatNames key)
        {
            switch (key)
            {
                // 특정 하락
                case StatNames.PhysicalReduce:
                case StatNames.MagicalReduce:
                case StatNames.FireReduce:
                case StatNames.ElectricReduce:
                    // 범위 하락
                case StatNames.FrostReduce:
                case StatNames.BurningChanceReduce:
                case StatNames.PoisoningChanceReduce:
                case StatNames.BleedingChanceReduce:
                case StatNames.JoltedChanceReduce:
                case StatNames.TotalChancesReduce:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A stat is a percent when its data modifier is PercentAdd or PercentPoint; a stat with no
        /// valid data reports false.
        /// </summary>
        public static bool IsPercent(this StatNames key)
        {
            // A data lookup runs on each call, so changing a stat's Mod in the data changes this
            // answer without any code change.
            var staticData = Data.JsonDataManager.FindStatDataClone(key);
            if (staticData.IsValid())
            {
                switch (staticData.Mod)
                {
                    case StatModType.PercentAdd:
                    case StatModType.PercentPoint:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The max- and current-percent costs; fixed costs are not percents.
        /// </summary>
        public static bool IsPercent(this VitalConsumeTypes key)
        {
            switch (key)
            {
                case VitalConsumeTypes.MaxLifePercent:
                case VitalConsumeTypes.MaxResourcePercent:
                case VitalConsumeTypes.CurrentLifePercent:
                case VitalConsumeTypes.CurrentResourcePercent:
                    return true;
            }
            return false;
        }
    }
}
