/*
 * Shows a food item's grade background, icon, name and description in a fading panel, all read
 * from the food data found by name. Setup fades in before it validates the data, so on invalid
 * data the panel still appears with its previous contents while an error is logged.
 */
using BeldeRen;
using ObmeRix.Data;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIIngameFoodDetails : UIDetails
    {
        public XCanvasGroup XCanvasGroup;

        public Image Background;
        public Image ItemIcon;
        public UILocalizedText NameText;
        public UILocalizedText DescriptionText;

        private FoodData _foodData;

        public override void AutoGetComponents()
        {
            XCanvasGroup = GetComponent<XCanvasGroup>();
            Background = this.FindComponent<Image>("Rect");
            ItemIcon = this.FindComponent<Image>("Rect/Item Image/Image");
            NameText = this.FindComponent<UILocalizedText>("Rect/Name Text");
            DescriptionText = this.FindComponent<UILocalizedText>("Rect/Description/Layout/Description Text");
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The description colour is set once here, so Setup only replaces the text.
            DescriptionText?.SetTextColor(TSColors.Description);
        }

        public void Setup(FoodNames foodName)
        {
            XCanvasGroup.FadeIn(0.3f);

            _foodData = JsonDataManager.FindFoodDataClone(foodName);
            // Every setter below reads _foodData without checks, so they run only after this
            // validation.
            if (DataValidator.IsValid(_foodData))
            {
                SetGradeBackground();
                SetItemIcon();
                SetNameText();
                SetDescriptionText();
            }
            else
            {
                Log.Error("요리 데이터가 올바르지 않습니다. 요리 상세 정보를 갱신할 수 없습니다.");
            }
        }

        private void SetGradeBackground()
        {
            // The Image on Rect itself acts as the background and gets a grade-specific box
            // sprite.
            Background.SetSprite(TSSpriteEx.GetGradeBoxName(_foodData.Grade), false);
        }

        private void SetItemIcon()
        {
            ItemIcon.SetSprite(TSSpriteEx.GetSpriteName(_foodData.Name), true);
        }

        private void SetNameText()
        {
            NameText.SetText(StringGetter.GetString(_foodData.Name));
        }

        private void SetDescriptionText()
        {
            DescriptionText.SetText(StringGetter.GetDescString(_foodData.Name));
        }
    }
}
