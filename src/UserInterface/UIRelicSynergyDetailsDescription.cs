/*
 * Renders one threshold row of a relic synergy: the required count in brackets and the description
 * of the skill that count activates, coloured as active or disabled. count is an index shared by
 * ActivatingCounts and ActivatingSkills. SetText compares the threshold with the selected
 * character's synergy count and can pass a relic to ignore. SetOrderText compares the threshold
 * with that count plus one.
 */
using TMPro;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Resource;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIRelicSynergyDetailsDescription : XBehaviour
    {
        public TextMeshProUGUI CountText;
        public UILocalizedText DescriptionText;

        private VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

        public override void AutoGetComponents()
        {
            CountText = this.FindComponent<TextMeshProUGUI>("Count Text");
            DescriptionText = GetComponent<UILocalizedText>();
        }

        public void SetText(RelicSynergyData data, int count, RelicNames ignoreRelicName = RelicNames.None)
        {
            // With no selected character nothing is changed, not even the count text.
            if (CharacterInfo == null)
            {
                return;
            }

            string counttext = $"({data.ActivatingCounts[count]})";
            CountText.SetText(counttext);

            // 시너지 실행 기술이 없다면 표시하지 않습니다.
            if (!DataValidator.IsValidArray(data.ActivatingSkills))
            {
                return;
            }

            // The total is FindRelicSynergyCount, given ignoreRelicName, plus
            // GetAdditionalSynergyCount for the same synergy.
            int synergyCount = CharacterInfo.Relic.FindRelicSynergyCount(data.Name, ignoreRelicName);
            synergyCount += CharacterInfo.Relic.GetAdditionalSynergyCount(data.Name);

            // For example, with ActivatingCounts {2, 4}, count 1 and a synergy count of 3, the
            // check 4 <= 3 fails and the row uses Disable colours. Both branches show the same
            // description; only the colours differ.
            if (data.ActivatingCounts[count] <= synergyCount)
            {
                CountText.SetTextColor(TSColors.Select);
                DescriptionText.SetTextColor(TSColors.Description);

                string desc = StringGetter.GetDescString(data.ActivatingSkills[count], 1);
                DescriptionText.SetText(desc);
            }
            else
            {
                CountText.SetTextColor(TSColors.Disable);
                DescriptionText.SetTextColor(TSColors.Disable);

                string desc = StringGetter.GetDescString(data.ActivatingSkills[count], 1);
                DescriptionText.SetText(desc);
            }
        }

        public void SetOrderText(RelicSynergyData data, int count)
        {
            if (CharacterInfo == null)
            {
                return;
            }

            string counttext = $"({data.ActivatingCounts[count]})";
            CountText.SetText(counttext);

            // 시너지 실행 기술이 없다면 표시하지 않습니다.
            if (!DataValidator.IsValidArray(data.ActivatingSkills))
            {
                return;
            }

            int synergyCount = CharacterInfo.Relic.FindRelicSynergyCount(data.Name);
            synergyCount += CharacterInfo.Relic.GetAdditionalSynergyCount(data.Name);

            // The + 1 makes a threshold one above the current count show as active: with the same
            // numbers, 4 <= 3 + 1 passes.
            if (data.ActivatingCounts[count] <= synergyCount + 1)
            {
                CountText.SetTextColor(TSColors.Select);
                DescriptionText.SetTextColor(TSColors.Description);

                string desc = StringGetter.GetDescString(data.ActivatingSkills[count], 1);
                DescriptionText.SetText(desc);
            }
            else
            {
                CountText.SetTextColor(TSColors.Disable);
                DescriptionText.SetTextColor(TSColors.Disable);

                string desc = StringGetter.GetDescString(data.ActivatingSkills[count], 1);
                DescriptionText.SetText(desc);
            }
        }
    }
}
