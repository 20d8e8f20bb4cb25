/*
 * Builds a net stat difference text between an equipped item and the item under the mouse. Show
 * sums the absolute values of the hovered item's options per stat name and subtracts the equipped
 * item's absolute values. The resulting map goes to the calculator, which writes the increases and
 * then the decreases into CompareText. The stats map is a field reused across calls, so Show
 * clears it first to drop the previous comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsCompareItems : XBehaviour
    {
        public UILocalizedText CompareText;
        private UICompareItemsCalculator _calculator = new UICompareItemsCalculator();
        /// <summary>
        /// Keyed by stat name only, so options of different types that share a name merge into one
        /// entry.
        /// </summary>
        private Dictionary<StatNames, float> stats = new Dictionary<StatNames, float>();

        public override void AutoGetComponents()
        {
            CompareText = this.FindComponent<UILocalizedText>("Compare Text");
        }

        public void Show(VItem equipedItemData, VItem mouseoverItemData)
        {
            Clear();

            List<ItemOption> equipedStats = equipedItemData.GetOptions();
            List<ItemOption> mouseoverStats = mouseoverItemData.GetOptions();

            for (int i = 0; i < mouseoverStats.Count; i++)
            {
                // Absolute values are used, so a negative option adds to the total the same way a
                // positive one does.
                float mouseoverValue = Math.Abs(mouseoverStats[i].Value);
                if (stats.ContainsKey(mouseoverStats[i].Name))
                {
                    // Repeated names are summed and rounded to two decimals: 1.234 plus 2.0 gives
                    // round(323.4) / 100 = 3.23.
                    double value = TSValueEx.SafeDivide(MathF.Round((stats[mouseoverStats[i].Name] + mouseoverValue) * 100f), 100f, 0f);
                    stats[mouseoverStats[i].Name] = (float)value;
                }
                else
                {
                    stats.Add(mouseoverStats[i].Name, mouseoverValue);
                }
            }

            for (int j = 0; j < equipedStats.Count; j++)
            {
                float equipedValue = Math.Abs(equipedStats[j].Value);
                if (stats.ContainsKey(equipedStats[j].Name))
                {
                    double value = TSValueEx.SafeDivide(MathF.Round((stats[equipedStats[j].Name] - equipedValue) * 100f), 100f, 0f);
                    stats[equipedStats[j].Name] = (float)value;
                }
                else
                {
                    // A stat found only on the equipped item enters as a negative value, for
                    // example 5 becomes -5, and counts as a loss.
                    stats.Add(equipedStats[j].Name, 0f - equipedValue);
                }
            }

            List<StatNames> keys = stats.Keys.ToList();
            StringBuilder builder = new StringBuilder();

            builder.Append(_calculator.GetIncreaseString(keys, stats));
            builder.Append(_calculator.GetDecreaseString(keys, stats));

            CompareText.SetText(builder.ToString());

            CompareText.SetActive(true);
        }

        public void Hide()
        {
            SetActive(false);
            CompareText.SetActive(false);
        }

        public void Clear()
        {
            CompareText.SetActive(false);
            stats.Clear();
        }
    }
}
