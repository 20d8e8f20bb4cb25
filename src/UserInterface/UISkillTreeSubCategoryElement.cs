/*
 * Holds the symbol image of a skill tree subcategory; Setup only logs the category and use type it
 * receives and leaves the image unchanged.
 */
using TMPro;
using BeldeRen;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UISkillTreeSubCategoryElement : XBehaviour
    {
        public Image SymbolImage;

        public override void AutoGetComponents()
        {
            SymbolImage = this.FindComponent<Image>("Rect/Symbol Image");
        }

        public void Setup(SkillCategories category, SkillUseTypes useType)
        {
            Log.Info(LogTags.UI_Skill, "기술 하위 범주의 요구 포인트를 설정합니다. 범주:{0}, 현재:{1}", category.ToLogString(), useType.ToLogString());
        }
    }
}
