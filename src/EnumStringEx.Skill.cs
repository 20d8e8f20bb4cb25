using BeldeRen;

namespace ObmeRix
{
    public static partial class EnumStringEx
    {
        /// <summary>
        /// The skill's description at level, with its TextMeshPro styles (the UI style).
        /// </summary>
        public static string GetSkillStateDescString(this SkillNames skillName, int level, StringStyleType style)
        {
            return StringGetter.GetDescString(skillName, level);
        }
    }
}
