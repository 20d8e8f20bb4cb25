/*
 * Shows an item's rune option description under a divider line, choosing the range string or the
 * plain description string by the isShowRange flag.
 */
using System.Text;
using DG.Tweening;
using Sirenix.Utilities;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsRuneStat : XBehaviour
    {
        public Image LineImage;
        public UILocalizedText DescriptionText;
        public override void AutoGetComponents()
        {
            DescriptionText = this.FindComponent<UILocalizedText>("Rune Option Text");
        }

        public void Clear()
        {
            LineImage.SetActive(false);
            SetActive(false);
        }

        public void Refresh(VItem itemInfo, bool isShowRange = false)
        {
            string text;
            if (isShowRange)
            {
                text = itemInfo.GetRangeDescString();
            }
            else
            {
                text = itemInfo.GetDescString();
            }

            // Null, empty or whitespace text changes nothing, so a block hidden by Clear stays
            // hidden with its line off.
            if (!text.IsNullOrWhitespace())
            {
                DescriptionText.SetText(text);
                SetActive(true);
                LineImage.SetActive(true);
            }
        }
    }
}
