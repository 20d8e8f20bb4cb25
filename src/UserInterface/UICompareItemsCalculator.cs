/*
 * Builds colored, multi-line text for stat changes. One method lists only the positive values and
 * the other only the negative ones. Zero values are skipped by both. Each entry is the stat's
 * detail name, the value and a newline. Percent stats are multiplied by 100 and rounded first.
 * Every name in the list must be a key in the dictionary, otherwise the indexer throws
 * KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Text;
using ObmeRix.Data.Game;
using BeldeRen;

namespace ObmeRix.UserInterface {
    public class UICompareItemsCalculator {
        public string GetIncreaseString(List<StatNames> statNames, Dictionary<StatNames, float> stats) {
            var increaseString = new StringBuilder();
            for (int i = 0; i < statNames.Count; i++) {
                if (stats[statNames[i]] != 0f &&
                    stats[statNames[i]] > 0f) {
                    string str;
                    StringColorTypes colorType;
                    if (StatEnumChecker.IsPercent(statNames[i])) {
                        colorType = StringColorTypes.Increase;

                        // Worked example: 0.125 becomes 12.5. Math.Round rounds halves to even,
                        // giving 12 and the text "+12%".
                        double num1 = System.Math.Round((stats[statNames[i]] * 100));

                        str = StringGetter.GetStatusDetailsString(statNames[i]) + " +" + num1 + "%\n";
                    } else {
                        colorType = StringColorTypes.Increase;

                        // Flat values are appended as the raw float, with an explicit plus sign.
                        str = StringGetter.GetStatusDetailsString(statNames[i]) + " +" + stats[statNames[i]] + "\n";
                    }

                    increaseString.Append(colorType.ToColorValueString(str));
                }
            }

            return increaseString.ToString();
        }

        public string GetDecreaseString(List<StatNames> statNames, Dictionary<StatNames, float> stats) {
            var decreaseString = new StringBuilder();
            for (int i = 0; i < statNames.Count; i++) {
                if (stats[statNames[i]] != 0f &&
                    stats[statNames[i]] < 0f) {
                    string str;
                    StringColorTypes colorType;
                    if (StatEnumChecker.IsPercent(statNames[i])) {
                        colorType = StringColorTypes.Decrease;
                        double num = System.Math.Round((stats[statNames[i]] * 100));
                        // Negative values carry their own minus sign, so -0.05 becomes "-5%".
                        str = StringGetter.GetStatusDetailsString(statNames[i]) + " " + num + "%\n";
                    } else {
                        colorType = StringColorTypes.Decrease;
                        str = StringGetter.GetStatusDetailsString(statNames[i]) + " " + stats[statNames[i]] + "\n";
                    }

                    decreaseString.Append(colorType.ToColorValueString(str));
                }
            }

            return decreaseString.ToString();
        }
    }
}
