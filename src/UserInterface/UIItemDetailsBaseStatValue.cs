/*
 * Shows one base stat row of an item details panel: a localized stat name, a value string colored
 * for physical or magic attack, a small stat icon and an optional comparison delta. Refresh copies
 * the option's name and value into public fields and builds the text and icon from them.
 * UIItemDetailsBaseStats also treats a Name of None as marking the row free. The text order
 * depends on the game language: English puts the value on the left and the name on the right, and
 * Korean does the reverse.
 */
using ObmeRix.Resource;
using ObmeRix.Setting;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsBaseStatValue : XBehaviour
    {
        public ItemOptionTypes Type;
        public StatNames Name;
        public float Value;
        public UILocalizedText LeftText;
        public UILocalizedText RightText;
        public TextMeshProUGUI CompareValueText;
        public Image ValueImage;

        public override void AutoGetComponents()
        {
            LeftText = this.FindComponent<UILocalizedText>("Left Text");
            RightText = this.FindComponent<UILocalizedText>("Right Text");
            CompareValueText = this.FindComponent<TextMeshProUGUI>("Compare Value Text");
            ValueImage = this.FindComponent<Image>("Value Type Image");
        }

        public void Refresh(ItemOption itemOption)
        {
            // Type is not copied from the option; only the name and value drive the display.
            Name = itemOption.Name;
            Value = itemOption.Value;

            SetText();
            SetTypeImage();
        }

        public void SetText()
        {
            string itemOptionValueString = ValueStringEx.GetValueString(Name, Value);
            itemOptionValueString = GetColorValueString(itemOptionValueString);

            var gameSetting = Singleton<GameSetting>.Instance.Language;
            // Any language other than English or Korean leaves both texts holding their previous
            // content.
            if (gameSetting.Name == LanguageNames.English)
            {
                RightText.SetText(StringGetter.GetString(Name));
                LeftText.SetText(itemOptionValueString);
            }
            else if (gameSetting.Name == LanguageNames.Korean)
            {
                LeftText.SetText(StringGetter.GetString(Name));
                RightText.SetText(itemOptionValueString);
            }
        }

        /// <summary>
        ///  색상이 따로 정해진 스탯이 있을 경우 색상 심어서 반환합니다.
        /// </summary>
        private string GetColorValueString(string value)
        {
            if (Name == StatNames.PhysicalAttack)
            {
                return ColorStringEx.ToColorValueString(StringColorTypes.PhysicalAttack, value);
            }
            if (Name == StatNames.MagicAttack)
            {
                return ColorStringEx.ToColorValueString(StringColorTypes.MagicAttack, value);
            }

            return value;
        }

        /// <summary>
        /// The value is the already rounded difference. A positive 5 shows as "(+5)" in the
        /// increase color. A negative -3 shows as "(-3)" in the decrease color, because ToString
        /// already carries the minus sign. Zero hides the compare text.
        /// </summary>
        public void SetCompareText(int value)
        {
            CompareValueText.SetActive(true);
            if (value > 0)
            {
                string var = string.Format("+{0}", value);
                string text = ColorStringEx.ToColorValueString(StringColorTypes.Increase, var);
                CompareValueText.SetText(string.Format("({0})", text));

                return;
            }

            if (value < 0)
            {
                string text2 = ColorStringEx.ToColorValueString(StringColorTypes.Decrease, value.ToString());
                CompareValueText.SetText(string.Format("({0})", text2));

                return;
            }

            CompareValueText.SetActive(false);
        }

        private void SetTypeImage()
        {
            // If no sprite loads for the stat's icon name, the previous icon stays in place.
            Sprite sprite = ResourcesManager.LoadSprite(TSSpriteEx.GetStatMiniIconName(Name));
            if (sprite != null)
            {
                ValueImage.SetSprite(sprite, false);
            }
        }
    }
}
