/*
 * Labels a dropped object with its name, ties the label to a given transform through
 * UIFollowObject, then sizes its own rect around the name text.
 */
using ObmeRix;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIDropItemDetails : UIDetails
    {
        public UIFollowObject FollowObject;
        public UILocalizedText NameText;
        public Vector2 SizeOffset;

        public override void AutoGetComponents()
        {
            FollowObject = GetComponent<UIFollowObject>();
            NameText = GetComponentInChildren<UILocalizedText>();
        }

        public void Setup(string dropObjectName, Transform parent)
        {
            FollowObject?.Setup(parent);
            SetNameText(dropObjectName);

            // The resize is queued through CoroutineNextFrame so it reads the text's size after
            // the new name is set.
            CoroutineNextFrame(ResizeRect);
        }

        private void SetNameText(string content)
        {
            if (NameText != null)
            {
                NameText.SetText(content);
            }
        }

        private void ResizeRect()
        {
            if (Rect != null && NameText != null)
            {
                // For example, text of 120x30 with a SizeOffset of (20, 10) gives a 140x40 rect.
                Rect.sizeDelta = NameText.rectTransform.sizeDelta + SizeOffset;
            }
        }
    }
}
