/*
 * Draws one category slot of the skill tree. Setup loads the points the category needs and sets
 * its symbol. It then either shows the symbol or, when the awarded points fall short, hides it and
 * shows a point icon with the number of points still missing. The requirement is reloaded from
 * category data on every Setup and kept in _currentRequiredPoint for SetRequiredPointText.
 */
using ObmeRix.Data;
using TMPro;
using BeldeRen;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UISkillTreeCategoryElement : XBehaviour
    {
        public SkillCategories Category;
        public Image SymbolImage;
        public Image SkillPointImage;
        public TextMeshProUGUI RequiredPointText;

        private int _currentRequiredPoint;

        public override void AutoGetComponents()
        {
            SymbolImage = this.FindComponent<Image>("Rect/Symbol Image");
            SkillPointImage = this.FindComponent<Image>("Rect/Skill Point Image");
            RequiredPointText = this.FindComponent<TextMeshProUGUI>("Rect/Required Point Text");
        }

        /// <summary>
        /// Locks only when the requirement is strictly greater than the awarded points: a
        /// requirement of 10 with 4 awarded locks the slot and shows 6, while 10 awarded unlocks
        /// it.
        /// </summary>
        public void Setup(int awardedPoint)
        {
            Log.Info(LogTags.UI_Skill, "기술 범주 슬롯 요소를 갱신합니다. {0}", Category.ToLogString());

            LoadRequiredPoint();
            SetSymbolSprite();

            if (_currentRequiredPoint > awardedPoint)
            {
                Lock();
                SetRequiredPointText(awardedPoint);
            }
            else
            {
                Unlock();
            }
        }

        private void Lock()
        {
            SymbolImage.gameObject.SetActive(false);

            SkillPointImage.gameObject.SetActive(true);
            RequiredPointText.gameObject.SetActive(true);
        }

        private void Unlock()
        {
            SymbolImage.gameObject.SetActive(true);

            SkillPointImage.gameObject.SetActive(false);
            RequiredPointText.gameObject.SetActive(false);
        }

        public void SetSymbolSprite()
        {
            if (Category != SkillCategories.None)
            {
                // The sprite name is the fixed prefix plus the lower-case category name; a None
                // category keeps the current sprite.
                string spriteName = "ui_skill_category_symbol_" + Category.ToLowerString();
                SymbolImage.SetSprite(spriteName);
            }
        }

        private void LoadRequiredPoint()
        {
            // Missing or invalid category data counts as a requirement of 0, so the slot unlocks
            // for any awarded total of 0 or more.
            CharacterSkillCategoryData categoryData = JsonDataManager.FindSkillCategoryDataClone(Category);
            if (DataValidator.IsValid(categoryData))
            {
                _currentRequiredPoint = categoryData.RequiredPoint;
            }
            else
            {
                _currentRequiredPoint = 0;
            }

            Log.Info(LogTags.UI_Skill, "기술 범주의 요구 포인트를 설정합니다. 범주:{0}, 현재:{1}", Category, _currentRequiredPoint);
        }

        public void SetRequiredPointText(int awardedPoint)
        {
            int remainingPoint = _currentRequiredPoint - awardedPoint;
            RequiredPointText.SetText(remainingPoint.ToString());
        }
    }
}
