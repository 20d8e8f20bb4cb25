/*
 * Fills a gamble panel for an equipment slot type and a level: it fades in, then sets the name,
 * icon, earnable level range, grade range and price. The price colour depends on the selected
 * profile's MagicStone currency, which ProfileInfo reads through GameApp each time it is accessed.
 * The setters here do not check their fields for null, so every child path in AutoGetComponents
 * must exist.
 */
using TMPro;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIGambleItemDetails : UIDetails
    {
        public XCanvasGroup XCanvasGroup;
        public UILocalizedText NameText;
        public Image IconImage;
        public UILocalizedText GradeRangeText;
        public UILocalizedText RangeLevelText;
        public UILocalizedText PriceText;

        protected VProfile ProfileInfo => GameApp.GetSelectedProfile();

        public override void AutoGetComponents()
        {
            XCanvasGroup = GetComponentInChildren<XCanvasGroup>();
            NameText = this.FindComponent<UILocalizedText>("Rect/Name Text");
            IconImage = this.FindComponent<Image>("Rect/Icon Image");
            RangeLevelText = this.FindComponent<UILocalizedText>("Rect/Range Level Text");
            GradeRangeText = this.FindComponent<UILocalizedText>("Rect/Grade Range Text");
            PriceText = this.FindComponent<UILocalizedText>("Rect/Price Text");
        }

        public void Setup(EquipmentSlotTypes type, int level)
        {
            if (XCanvasGroup != null)
            {
                XCanvasGroup.FadeIn(0.3f);
            }

            SetNameText(type);
            SetIconImage(type);
            SetRangeLevelText(level);
            SetGradeRangeText();
            SetPriceText(level);
        }

        private void SetNameText(EquipmentSlotTypes type)
        {
            NameText.SetText(StringGetter.GetGambleString(type));
        }

        private void SetGradeRangeText()
        {
            // The range is fixed at Magic to Rare for every slot type and level, and each grade
            // name is tinted with its own grade colour.
            string ranges = string.Format("{0} ~ {1}"
                , GradeNames.Magic.ToColorGradeString(StringGetter.GetString(GradeNames.Magic))
                , GradeNames.Rare.ToColorGradeString(StringGetter.GetString(GradeNames.Rare)));

            GradeRangeText.SetText(ranges);
        }

        private void SetIconImage(EquipmentSlotTypes type)
        {
            IconImage.SetSprite(TSSpriteEx.GetSpirteName(type), false);
        }

        private void SetRangeLevelText(int level)
        {
            // For example, level 5 gives 3 to 5, and level 2 gives 0, which is raised to 1, so the
            // range is 1 to 2.
            int minLevel = level - 2;
            if (minLevel < 1)
            {
                minLevel = 1;
            }
            // The EarnableLevel string is used as a format, with the minimum in {0} and the given
            // level in {1}.
            string content = string.Format(JsonDataManager.FindStringClone("EarnableLevel"), minLevel, level);

            RangeLevelText.SetText(content);
        }

        private void SetPriceText(int level)
        {
            ItemGambleData data = JsonDataManager.FindItemGambleDataClone(level);
            // On invalid data the price text keeps whatever it showed before.
            if (DataValidator.IsValid(data))
            {
                PriceText.SetText(data.Price.ToString());

                // The text is white when TryUse returns true for the MagicStone price and red
                // otherwise.
                if (ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, data.Price))
                {
                    PriceText.TextPro.SetTextColor(Color.white);
                }
                else
                {
                    PriceText.TextPro.SetTextColor(Color.red);
                }
            }
        }
    }
}
