/*
 * Holds a recipe's display title and description for the developer GUI. Title is rebuilt from Name
 * only when SetLanguage sees a new language, and GetTitle returns it as cached, without colour.
 * SetupDecription fills Description separately.
 */
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Setting;

namespace ObmeRix.Develop
{
    public class GUIRecipeContent
    {
        public RecipeNames Name;        // 레시피 이름
        public RecipeData Data;         // 레시피 테이블 정보
        public string Title { get; set; }
        public string Description { get; private set; }
        public LanguageNames Language;

        // 언어에 따라 Title 설정이 필요함
        public void SetLanguage(LanguageNames language)
        {
            if (Language != language)
            {
                Language = language;
                Title = StringGetter.GetString(Name);
            }
        }

        public string GetTitle()
        {
            return Title;
        }

        //----- Setup

        #region Setup

        public void SetupDecription()
        {
            Description = StringGetter.GetDescString(Name);
        }

        #endregion Setup
    }
}
