/*
 * Controls one text block of the item details panel and its optional divider line.
 * SetDescriptionText shows text it is given, and SetSubDescriptionText looks up a sub description
 * string for an item. Both hide the block when the resulting string is null or empty. Neither does
 * anything when no text component was found.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsDescription : XBehaviour
    {
        public UILocalizedText DescriptionText;
        public Image LineImage;

        public override void AutoGetComponents()
        {
            DescriptionText = GetComponentInChildren<UILocalizedText>();
        }

        public void Clear()
        {
            SetActive(false);
            SetActiveLineImage(false);
        }

        public void SetDescriptionText(string content)
        {
            if (DescriptionText != null)
            {
                // Empty content hides the block but leaves the line image in whatever state it
                // was.
                if (string.IsNullOrEmpty(content))
                {
                    SetActive(false);
                    return;
                }

                DescriptionText.SetText(content);
                SetActive(true);
                SetActiveLineImage(true);
            }
        }

        public void SetSubDescriptionText(ItemNames itemName, int count = -1)
        {
            if (DescriptionText != null)
            {
                string subDescString;
                // The default of -1 means no count; any other value, including 0, goes to the
                // count overload.
                if (count == -1)
                {
                    subDescString = StringGetter.GetSubDescString(itemName);
                }
                else
                {
                    subDescString = StringGetter.GetSubDescString(itemName, count);
                }

                if (!string.IsNullOrEmpty(subDescString))
                {
                    DescriptionText.SetText(subDescString);

                    SetActive(true);
                    SetActiveLineImage(true);
                }
                else
                {
                    SetActive(false);
                }
            }
        }

        /// <summary>
        /// LineImage is not filled by AutoGetComponents, so it may be unset; the null check covers
        /// that case.
        /// </summary>
        private void SetActiveLineImage(bool active)
        {
            if (LineImage != null)
            {
                LineImage.SetActive(active);
            }
        }
    }
}
