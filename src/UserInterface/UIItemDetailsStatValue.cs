/*
 * Renders one option row of the item details panel, formatting its text by option type and adding
 * a colored comparison delta. Refresh copies the name and value, looks up that stat's min and max
 * range on the parent panel's ItemInfo, and then builds the text. A Name of None marks the row
 * free for the lists that own it. The delta first goes into a short text on the first line. At the
 * end of the frame, it moves to a separate long text if the stat text has grown wider than 220
 * units.
 */
using System.Collections;
using System.Text;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.Setting;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsStatValue : XBehaviour
    {
        /// <summary>
        /// Type is preset on the row itself and is never set by Refresh. It decides which option
        /// type the row accepts in UIItemDetailsSubStats and which format SetText uses.
        /// </summary>
        public ItemOptionTypes Type;
        public StatNames Name;
        public float Value;
        /// <summary>
        /// These hold the last range found; when the item has no matching option, they keep values
        /// from an earlier refresh.
        /// </summary>
        private float _minValueRange;
        private float _maxValueRange;
        public UILocalizedText StatText;
        public bool IsChangeImage;
        public Image ValueTypeImage;
        public TextMeshProUGUI CompareValueText;
        public TextMeshProUGUI CompareValueTextLong;
        public UIItemDetails ItemDetails;

        public override void AutoGetComponents()
        {
            StatText = GetComponentInChildren<UILocalizedText>();
            ItemDetails = this.FindFirstParentComponent<UIItemDetails>();
            ValueTypeImage = this.FindComponent<Image>("First Line/Value Type Image");
            CompareValueText = this.FindComponent<TextMeshProUGUI>("First Line/Compare Value Text");
            CompareValueTextLong = this.FindComponent<TextMeshProUGUI>("Compare Value Text Long");
        }

        public void Refresh(ItemOption itemOption)
        {
            Name = itemOption.Name;
            Value = itemOption.Value;

            // Reads the item instance stored on the parent details panel, so that panel must
            // already hold the item being shown.
            SetRangeValue(ItemDetails.ItemInfo, itemOption.Type);
            SetText();

            if (IsChangeImage)
            {
                SetValueTypeImage();
            }
        }

        private void SetValueTypeImage()
        {
            if (ValueTypeImage != null)
            {
                string spriteName = TSSpriteEx.GetStatMiniIconName(Name);
                ValueTypeImage.SetSprite(spriteName, false);
            }
        }

        private void SetRangeValue(VItem itemData, ItemOptionTypes type)
        {
            ItemOption itemOption = itemData.FindStatOption(Name, type);
            if (itemOption != null)
            {
                _minValueRange = itemOption.MinValue;
                _maxValueRange = itemOption.MaxValue;
            }
        }

        public void SetText()
        {
            StringBuilder builder = new StringBuilder();
            // The switch reads the row's preset Type, not the option's type; any other type leaves
            // the text empty.
            switch (Type)
            {
                case ItemOptionTypes.ByType:
                case ItemOptionTypes.Potential:
                    // By-type and potential options show the value alone, with no range.
                    builder.Append(StringGetter.GetItemOptionString(Name, Value));
                    break;
                case ItemOptionTypes.Base:
                case ItemOptionTypes.Additional:
                    {
                        // The range string expects the value, the min and the max in this order.
                        float[] value = new float[]
                        {
                            Value,
                            _minValueRange,
                            _maxValueRange
                        };
                        string statString = StringGetter.GetItemOptionRangeString(Name, value);
                        builder.Append(statString);

                        // The play setting decides whether the range stays visible or is stripped
                        // down to the plain stat text.
                        if (Singleton<GameSetting>.Instance.Play.ShowItemOptionRange)
                        {
                            builder = ItemDetails.ShowRange(builder.ToString());
                        }
                        else
                        {
                            builder = ItemDetails.HideRange(builder.ToString());
                        }
                    }
                    break;
            }

            StatText.SetText(builder.ToString());
            // Copies the text's height into the row so the row grows with multi-line stat text.
            rectTransform.sizeDelta = new Vector2(0, StatText.rectTransform.sizeDelta.y);
        }

        /// <summary>
        /// The value arrives already rounded by the caller. For example, 4 for a percent stat shows
        /// "(+4%)" in the increase color, and -3 for a flat stat shows "(-3)" in the decrease
        /// color.
        /// </summary>
        public void SetCompareText(StatNames statName, float value)
        {
            CompareValueText.SetActive(true);
            CompareValueTextLong.SetActive(false);
            string valueFormat = "";
            string text = "";
            if (value > 0f)
            {
                valueFormat = "+{0}";
                if (StatEnumChecker.IsPercent(statName))
                {
                    valueFormat = "+{0}%";
                }

                string var = string.Format(valueFormat, value);
                text = ColorStringEx.ToColorValueString(StringColorTypes.Increase, var);
                CompareValueText.SetText(string.Format("({0})", text), true);
            }
            else if (value < 0f)
            {
                valueFormat = "{0}";
                if (StatEnumChecker.IsPercent(statName))
                {
                    valueFormat = "{0}%";
                }
                string valueString = string.Format(valueFormat, value);
                text = ColorStringEx.ToColorValueString(StringColorTypes.Decrease, valueString);
                CompareValueText.SetText(string.Format("({0})", text), true);
            }
            else
            {
                // A zero delta hides the short text, so EnterLine later finds it inactive and does
                // nothing.
                CompareValueText.SetActive(false);
            }

            StartXCoroutine(EnterLine(text));
        }

        private IEnumerator EnterLine(string value)
        {
            // Waiting until the end of the frame lets the width check see the stat text's size
            // after this frame's updates.
            yield return new WaitForEndOfFrame();
            // Past 220 units of width, the short compare text is swapped for the long one so the
            // delta moves off the first line.
            if (CompareValueText.gameObject.activeInHierarchy && StatText.rectTransform.sizeDelta.x > 220f)
            {
                CompareValueText.SetActive(false);
                CompareValueTextLong.SetActive(true);
                CompareValueTextLong.SetText(string.Format("({0})", value), true);
            }
        }
    }
}
