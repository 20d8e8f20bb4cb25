/*
 * Holds a skill's name, level and title text for the developer GUI. SetTitle builds Title from the
 * localized skill name, coloured by the grade of the relic or item the skill data points to.
 * GetTitle can append level progress.
 */
using BeldeRen;
using ObmeRix.Data;

namespace ObmeRix.Develop
{
    public class GUISkillContent
    {
        public SkillNames Name;         // 스킬 이름
        public int Level;               // 스킬 레벨
        public int MaxLevel;            // 스킬 최대 레벨
        public string Title;            // 스킬 이름
        public string Description;      // 스킬 설명
        public string AdditionalDescription;      // 스킬 설명

        public string GetTitle(bool containsLevel = false)
        {
            if (containsLevel)
            {
                // Below the maximum, the current level goes through ToSelectString. At or above
                // it, the level is printed plainly, for example "Name(3/3)".
                if (Level < MaxLevel)
                {
                    return string.Format("{0}({1}/{2})", Title, Level.ToSelectString(), MaxLevel);
                }

                return string.Format("{0}({1}/{2})", Title, Level, MaxLevel);
            }

            return Title;
        }

        public void SetTitle(SkillData skillData)
        {
            string title = StringGetter.GetString(Name);
            // A relic link takes precedence over an item link. The relic form reads "name - grade
            // [synergy1, synergy2]", with name and grade in the relic's grade colour, and needs
            // two synergies.
            if (skillData.RelicName != RelicNames.None)
            {
                RelicData relicData = JsonDataManager.FindRelicDataClone(skillData.RelicName);
                title = string.Format(
                    "{0} - {1} [{2}, {3}]",
                    BeldeRen.ColorStringEx.ToColorGradeStringGUI(relicData.Grade, title),
                    BeldeRen.ColorStringEx.ToColorGradeStringGUI(relicData.Grade, StringGetter.GetString(relicData.Grade)),
                    StringGetter.GetString(relicData.Synergies[0]),
                    StringGetter.GetString(relicData.Synergies[1]));
            }
            else if (skillData.ItemName != ItemNames.None)
            {
                ItemData item = JsonDataManager.FindItemDataClone(skillData.ItemName);
                // An item title is coloured by the first grade in the item's grade list only.
                title = BeldeRen.ColorStringEx.ToColorGradeStringGUI(item.Grades[0], title);
            }

            Title = title;
        }
    }
}
