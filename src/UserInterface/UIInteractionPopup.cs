/*
 * The interaction prompt as a popup, adding a background, a name line and a sub line. Awake sets
 * the canvas group alpha to 0. Setup always shows the Interact and OrderInteract shortcuts and
 * sets both string keys. One frame after a name is set, FixedBackground sizes the background to
 * the name text's height and sets alpha to 1.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIInteractionPopup : UIInteraction
    {
        public Image Background;
        public CanvasGroup CanvasGroup;
        public UILocalizedText NameText;
        public UILocalizedText SubText;

        /// <summary>
        /// These paths must match the prefab hierarchy under "Rect". The base components are not
        /// fetched first.
        /// </summary>
        public override void AutoGetComponents()
        {
            base.AutoGetComponents();
            // Paths are searched from this object, so renaming or moving these children in the
            // prefab leaves the fields unset.
            Background = this.FindComponent<Image>("Rect/Background");
            CanvasGroup = GetComponent<CanvasGroup>();
            NameText = this.FindComponent<UILocalizedText>("Rect/TopPoint/Name Text");
            SubText = this.FindComponent<UILocalizedText>("Rect/TopPoint/Sub Text");
        }

        protected override void Awake()
        {
            base.Awake();
            // The popup starts invisible so it cannot appear before the background has been sized.
            CanvasGroup.alpha = 0f;
        }

        public void Setup(InteractionObject interactionObject)
        {
            SetShortcutAction(ActionNames.Interact, ActionNames.OrderInteract);
            SetNameText(interactionObject.InteractionNameStringKey);
            SetSubText(interactionObject.InteractionSubStringKey);
        }

        private void SetNameText(string SubText)
        {
            // An empty name key skips the resize, so FixedBackground never runs and alpha keeps
            // its current value, which is 0 after Awake.
            if (string.IsNullOrEmpty(SubText))
            {
                return;
            }

            NameText.SetStringKey(SubText);
            // Waits one frame so that the name text's rect reflects the new string before its
            // height is measured.
            CoroutineNextFrame(FixedBackground);
        }

        private void SetSubText(string stringKey)
        {
            if (string.IsNullOrEmpty(stringKey))
            {
                // An empty sub key hides the sub line instead of leaving old text visible.
                SubText.gameObject.SetActive(false);
                return;
            }

            SubText.gameObject.SetActive(true);
            SubText.SetStringKey(stringKey);
        }

        private void FixedBackground()
        {
            // A name height under 45 gives a 320x118 background, otherwise 320x158. For example, a
            // height of 40 gives 118 and a height of 60 gives 158.
            if (NameText.rectTransform.sizeDelta.y < 45f)
            {
                Background.rectTransform.sizeDelta = new Vector2(320f, 118f);
            }
            else
            {
                Background.rectTransform.sizeDelta = new Vector2(320f, 158f);
            }

            CanvasGroup.alpha = 1f;
        }
    }
}
