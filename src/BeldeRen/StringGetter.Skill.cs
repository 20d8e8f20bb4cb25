using System;
using System.Collections.Generic;
using ObmeRix;
using ObmeRix.Data;

namespace BeldeRen
{
    /// <summary>
    /// Skill texts: a skill description takes its values from DataValueGetter.
    /// </summary>
    public static partial class StringGetter
    {
        #region Skill

        /// <summary>
        /// The skill description with its values at level (DataValueGetter.GetSkillValues) in
        /// {0}, {1} ... With isShowNextLevel each value that changes at the next level reads
        /// "current ▶ next", the next value in the select color.
        /// </summary>
        public static string GetDescString(this SkillNames skillName, int level, bool isShowNextLevel = false)
        {
            string[] values = DataValueGetter.GetSkillValues(skillName, level);
            if (isShowNextLevel)
            {
                string[] nextValues = DataValueGetter.GetSkillValues(skillName, level + 1);
                for (int i = 0; i < values.Length && i < nextValues.Length; i++)
                {
                    if (values[i] != nextValues[i])
                    {
                        values[i] = string.Format("{0} ▶ {1}", values[i], nextValues[i].ToSelectString());
                    }
                }
            }

            return GetValueDescString(skillName, values);
        }

        public static string GetDescStringForGUI(SkillNames skillName, int level)
        {
            return ConvertStyleToColorString(GetDescString(skillName, level));
        }

        /// <summary>
        /// Each skill the relic registers: its name, then its description at level 1, in
        /// developer-GUI colors.
        /// </summary>
        public static string GetSkillStringForEditor(RelicNames relicName)
        {
            RelicData data = JsonDataManager.FindRelicDataClone(relicName);
            if (!data.IsValid() || !data.RegisterSkills.IsValid())
            {
                return string.Empty;
            }

            List<string> lines = new List<string>();
            for (int i = 0; i < data.RegisterSkills.Length; i++)
            {
                if (data.RegisterSkills[i] == SkillNames.None)
                {
                    continue;
                }
                lines.Add(GetString(data.RegisterSkills[i]));
                lines.Add(GetDescStringForGUI(data.RegisterSkills[i], 1));
            }
            return string.Join("\n", lines);
        }

        /// <summary>
        /// The soul gem's skill at level 1 followed by its stat lines.
        /// </summary>
        public static string GetSoulGemDescString(ItemNames itemName)
        {
            SoulGemNames soulGemName;
            if (!Enum.TryParse(itemName.ToString(), out soulGemName))
            {
                return GetDescString(itemName);
            }

            SoulGemData data = JsonDataManager.FindSoulGemDataClone(soulGemName);
            string skill = data.IsValid() && data.Skill != SkillNames.None ? GetDescString(data.Skill, 1) : string.Empty;
            return JoinLines(skill, GetStatString(soulGemName));
        }

        /// <summary>
        /// GetSoulGemDescString in developer-GUI colors.
        /// </summary>
        public static string GetMySoulGemDescString(ItemNames itemName)
        {
            return ConvertStyleToColorString(GetSoulGemDescString(itemName));
        }

        #endregion
    }
}
