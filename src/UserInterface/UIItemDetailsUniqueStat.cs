/*
 * Renders one unique stat row of the inventory item details panel as a value with its min and max
 * range. Refresh copies the name and value, reads the range from the panel's ItemInfo and formats
 * all three numbers. Percent stats other than weapon speed are multiplied by 100 first. The range
 * part is then kept or stripped according to the ShowItemOptionRange play setting. Clear resets
 * Name to None and hides the row.
 */
using System.Text;
using ObmeRix.Data;
using ObmeRix.Setting;
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsUniqueStat : XBehaviour
    {
        public TextMeshProUGUI StatText;
        public UIInventoryItemDetails ItemDetails;
        public StatNames Name;
        public float Value;
        private float _minValueRange;
        private float _maxValueRange;
        public override void AutoGetComponents()
        {
            StatText = GetComponentInChildren<TextMeshProUGUI>();
            ItemDetails = this.FindFirstParentComponent<UIInventoryItemDetails>();
        }

        public void Refresh(ItemOption itemOption)
        {
            Name = itemOption.Name;
            Value = itemOption.Value;

            SetRangeValue(ItemDetails.ItemInfo, itemOption.Type);
            SetText();
        }

        private void SetRangeValue(VItem itemData, ItemOptionTypes type)
        {
            // The lookup result is used without a null check, so the item must hold an option with
            // this name and type.
            ItemOption itemOption = itemData.FindStatOption(Name, type);
            _minValueRange = itemOption.MinValue;
            _maxValueRange = itemOption.MaxValue;
        }

        public void SetText()
        {
            StringBuilder builder = new StringBuilder();
            float[] value = new float[]
            {
                Value,
                _minValueRange,
                _maxValueRange
            };

            // Within the percent branch, weapon speed is formatted unscaled. Other percent stats
            // are scaled, so 0.15, 0.1 and 0.2 become 15, 10 and 20 before formatting.
            if (StatEnumChecker.IsPercent(Name))
            {
                if (Name == StatNames.WeaponSpeed)
                {
                    builder.Append(StringGetter.GetItemOptionRangeString(Name, value));
                }
                else
                {
                    for (int i = 0; i < value.Length; i++)
                    {
                        value[i] *= 100;
                    }

                    builder.Append(StringGetter.GetItemOptionRangeString(Name, value));
                }
            }
            else
            {
                builder.Append(StringGetter.GetItemOptionRangeString(Name, value));
            }

            if (Singleton<GameSetting>.Instance.Play.ShowItemOptionRange)
            {
                builder = ShowRange(builder.ToString());
            }
            else
            {
                builder = HideRange(builder.ToString());
            }

            StatText.SetText(builder.ToString(), true);
        }

        private StringBuilder ShowRange(string value)
        {
            StringBuilder builder = new StringBuilder();
            // When no stat data exists for the name, the builder stays empty and the row shows
            // blank text.
            var stat = JsonDataManager.FindStatDataClone(Name);
            if (stat != null)
            {
                builder.Append(UIDetailsString.GetContainsRangeStatString(value));
            }

            return builder;
        }

        private StringBuilder HideRange(string value)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(UIDetailsString.GetBaseStatStringBuilder(value));
            // Stripping newlines keeps the plain stat text on one line.
            builder.Replace("\n", "");
            return builder;
        }

        public void Clear()
        {
            // A Name of None marks the row as empty.
            Name = StatNames.None;

            SetActive(false);
        }
    }
}
