using BeldeRen;

namespace ObmeRix
{
    public static partial class EnumStringEx
    {
        /// <summary>
        /// The skill's description at level, with TextMeshPro styles for the UI style and in
        /// developer-GUI colors for any other style.
        /// </summary>
        public static string GetSkillStateDescString(this SkillNames skillName, int level, StringStyleType style)
        {
            string text = StringGetter.GetDescString(skillName, level);
            return style == StringStyleType.UI ? text : StringGetter.ConvertStyleToColorString(text);
        }
    }
}
