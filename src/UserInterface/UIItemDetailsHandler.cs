/*
 * Produces display strings and option arrays for the item details panel from an item instance: the
 * colored grade and subcategory caption, the item level caption, and base or typed option lists.
 * It keeps no state, so each call works only from its arguments and game data lookups. ShowRange
 * and HideRange wrap an already formatted stat string, and HideRange also strips every newline.
 */
using System;
using System.Text;
using DG.Tweening;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.Setting;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// 아이템 세부 정보창에서 아이템에 대한 정보를 텍스트로 만드는 작업을 수행합니다.
    /// </summary>
    public class UIItemDetailsHandler
    {
        /// <summary>
        /// {등급컬러}[아이템등급] [아이템종류]{컬러해제} 문자열을 생성합니다.
        /// </summary>
        public string GetGradeAndSubCategoryText(VItem itemInfo)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemInfo.Name);
            GradeNames itemGrade = itemInfo.Grade;
            StringBuilder stringBuilder = new StringBuilder();
            if (itemGrade == GradeNames.None)
            {
                // An instance without a grade uses the item data's first listed grade. If that
                // grade is also None, the caption is the subcategory alone, with no color.
                itemGrade = itemData.Grades[0];
            }

            if (itemGrade == GradeNames.None)
            {
                stringBuilder.Append(StringGetter.GetString(itemData.SubCategory));
            }
            else
            {
                // The grade text and subcategory text are joined by a space and the whole string
                // is wrapped in the grade's color.
                string gradName = string.Format("{0} {1}", StringGetter.GetString(itemGrade), StringGetter.GetString(itemData.SubCategory));
                stringBuilder.Append(itemGrade.ToColorGradeString(gradName));
            }

            return stringBuilder.ToString();
        }

        public string GetItemLevelText(int itemLevel)
        {
            // The literal "None" is returned when no character is selected.
            string result = "None";
            if (GameApp.GetSelectedCharacter() != null)
            {
                result = StringGetter.GetItemLevelString(itemLevel);
            }

            return result;
        }

        public ItemOption[] GetBaseStats(VItem itemInfo)
        {
            // An item with no options yields null rather than an empty array, so callers must
            // check for null.
            if (itemInfo.GetOptionCount() > 0)
            {
                return itemInfo.GetTypeInBaseStats();
            }

            return null;
        }

        public ItemOption[] GetTypeStats(VItem itemInfo, ItemOptionTypes type)
        {
            if (itemInfo.GetOptionCount() > 0)
            {
                return itemInfo.GetTypeInOptions(type);
            }

            return null;
        }

        public StringBuilder ShowRange(string value)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(UIDetailsString.GetContainsRangeStatString(value));
            return builder;
        }

        public StringBuilder HideRange(string value)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(UIDetailsString.GetBaseStatStringBuilder(value));
            // Removing every newline collapses a multi-line stat string onto one line.
            builder.Replace("\n", "");
            return builder;
        }
    }
}
