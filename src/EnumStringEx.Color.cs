/*
 * Gives each log category a color index; the ToLogString overloads in EnumStringEx pass one of
 * these with their text to GetColorString, which returns the text exactly as given whatever the
 * index, so callers receive unmarked strings.
 */
namespace ObmeRix
{
    public static partial class EnumStringEx
    {
        private const int STAT_COLOR_INDEX = 1;
        private const int BUFF_COLOR_INDEX = 6;
        private const int CHARACTER_COLOR_INDEX = 137;
        private const int FORCE_VELOCITY_COLOR_INDEX = 63;
        private const int HITMARK_COLOR_INDEX = 14;
        private const int PROJECTILE_COLOR_INDEX = 15;
        private const int ITEM_COLOR_INDEX = 16;
        private const int PASSIVE_COLOR_INDEX = 142;
        private const int STAGE_COLOR_INDEX = 18;
        private const int SKILL_COLOR_INDEX = 20;
        private const int QUEST_COLOR_INDEX = 25;
        private const int UI_COLOR_INDEX = 30;
        private const int AI_COLOR_INDEX = 40;

        public static string GetColorString(int index, string content)
        {
            return content;
        }
    }
}
