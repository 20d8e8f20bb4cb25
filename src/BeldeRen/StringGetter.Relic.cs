using System.Globalization;
using System.Text;
using ObmeRix;
using ObmeRix.Data;

namespace BeldeRen
{
    /// <summary>
    /// Relic synergy counts of the selected character.
    /// </summary>
    public static partial class StringGetter
    {
        #region Relic synergy

        /// <summary>
        /// The selected character's count for the synergy, then its activating counts in
        /// parentheses at 70 % of fontSize, the reached ones colored. total receives the count.
        /// </summary>
        public static string GetCountString(this RelicSynergyNames synergyName, float fontSize, ref int total)
        {
            VCharacter character = GameApp.GetSelectedCharacter();
            RelicSynergyData data = JsonDataManager.FindRelicSynergyDataClone(synergyName);
            if (character == null || character.Relic == null || !data.IsValid())
            {
                total = 0;
                return string.Empty;
            }

            total = character.Relic.GetSynergyCount(synergyName);
            return FormatCount(total.ToString(CultureInfo.InvariantCulture), character.Relic.GetSynergyActivatingCountString(data), fontSize);
        }

        /// <summary>
        /// GetCountString as it would read with addCount more relics of the synergy; the count in
        /// the increase color.
        /// </summary>
        public static string GetPreviewCountString(this RelicSynergyNames synergyName, int addCount, float fontSize)
        {
            VCharacter character = GameApp.GetSelectedCharacter();
            RelicSynergyData data = JsonDataManager.FindRelicSynergyDataClone(synergyName);
            if (character == null || character.Relic == null || !data.IsValid())
            {
                return string.Empty;
            }

            int count = character.Relic.GetSynergyCount(synergyName) + addCount;
            string countString = StringColorTypes.Increase.ToColorValueString(count.ToString(CultureInfo.InvariantCulture));
            return FormatCount(countString, GetActivatingCountString(data, count), fontSize);
        }

        private static string FormatCount(string count, string activatingCounts, float fontSize)
        {
            if (string.IsNullOrEmpty(activatingCounts))
            {
                return count;
            }

            string size = (fontSize * 0.7f).ToString("0.#", CultureInfo.InvariantCulture);
            return string.Format("{0} <size={1}>({2})</size>", count, size, activatingCounts);
        }

        /// <summary>
        /// The activating counts joined by " | ", those count reaches in the increase color.
        /// </summary>
        private static string GetActivatingCountString(RelicSynergyData data, int count)
        {
            if (!data.ActivatingCounts.IsValid())
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < data.ActivatingCounts.Length; i++)
            {
                if (data.ActivatingCounts[i] == 0)
                {
                    continue;
                }
                if (builder.Length > 0)
                {
                    builder.Append(" | ");
                }

                string threshold = data.ActivatingCounts[i].ToString(CultureInfo.InvariantCulture);
                builder.Append(count >= data.ActivatingCounts[i] ? StringColorTypes.Increase.ToColorValueString(threshold) : threshold);
            }
            return builder.ToString();
        }

        #endregion
    }
}
