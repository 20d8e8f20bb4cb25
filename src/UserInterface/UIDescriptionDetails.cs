/*
 * Shows one localized description string, looked up by description name, in the first
 * TextMeshProUGUI found on this object or its children.
 */
using TMPro;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIDescriptionDetails : UIDetails
    {
        public TextMeshProUGUI DescriptionText;

        public override void AutoGetComponents()
        {
            DescriptionText = GetComponentInChildren<TextMeshProUGUI>();
        }

        public void Setup(DescriptionNames descriptionName)
        {
            DescriptionText.SetText(StringGetter.GetString(descriptionName));
        }
    }
}
