using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// One shortcut hint: the glyph of the action Name (Shortcut) followed by the text under the
    /// string key TextString, for example the Equip button and "Change".
    /// </summary>
    public class UIShortcutElement : XBehaviour
    {
        /// <summary>
        /// Space between the glyph and the text when RefreshSizeX fits the width.
        /// </summary>
        private const float SPACING = 8f;

        public ActionNames Name;
        public UIShortcut Shortcut;
        public UILocalizedText Text;
        public string TextString;

        public override void AutoGetComponents()
        {
            Shortcut = GetComponentInChildren<UIShortcut>();
            Text = GetComponentInChildren<UILocalizedText>();
        }

        /// <summary>
        /// Redraws the glyph of Name and the text.
        /// </summary>
        public void Refresh()
        {
            if (Shortcut != null)
            {
                Shortcut.ActionName = Name;
                Shortcut.Refresh();
            }

            SetStringText();
        }

        public void Refresh(ActionNames actionName)
        {
            Name = actionName;
            Refresh();
        }

        /// <summary>
        /// Shows the string under TextString in the current language; an empty key clears the text.
        /// </summary>
        public void SetStringText()
        {
            if (Text != null)
            {
                Text.SetStringKey(TextString);
            }
        }

        /// <summary>
        /// Fits the element's width to the glyph and the text, so hints in a row sit side by side.
        /// </summary>
        public void RefreshSizeX()
        {
            if (rectTransform == null)
            {
                return;
            }

            float width = 0f;
            if (Shortcut != null && Shortcut.Text != null)
            {
                width += Shortcut.Text.preferredWidth;
            }

            if (Text != null && Text.TextPro != null)
            {
                if (width > 0f)
                {
                    width += SPACING;
                }
                width += Text.TextPro.preferredWidth;
            }

            sizeDelta = new Vector2(width, sizeDelta.y);
        }
    }
}
