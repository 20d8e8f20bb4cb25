/*
 * Shows one relic stat as a text row. Refresh stores the stat name and value, and SetText formats
 * them and sizes this row to the height of the text.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UICharacterRelicBaseStat : XBehaviour
    {
        public UILocalizedText ValueText;

        public StatNames Name { get; set; }
        public float Value { get; set; }

        public override void AutoGetComponents()
        {
            ValueText = GetComponentInChildren<UILocalizedText>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            ValueText?.SetTextColor(TSColors.Description);
        }

        public void Refresh(StatNames statName, float value)
        {
            Name = statName;
            Value = value;

            SetText();
        }

        /// <summary>
        /// Does nothing without a ValueText. Otherwise the width is set to 0 and the height is
        /// copied from the text, so the row grows with the formatted text.
        /// </summary>
        public void SetText()
        {
            if (ValueText != null)
            {
                string text = StringGetter.GetItemOptionExpendString(Name, Value, 1, false);
                ValueText.SetText(text);

                sizeDelta = new Vector2(0, ValueText.sizeDelta.y);
            }
        }
    }
}
