/*
 * Adds sprite swapping to UISelectable: pointer enter shows HighlightedSprite and pointer exit
 * shows NormalSprite, each after the base handling runs.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    [RequireComponent(typeof(XImage))]
    [RequireComponent(typeof(Image))]
    public class UISelectableImage : UISelectable
    {
        public XImage BaseImage;

        public Sprite NormalSprite;
        public Sprite HighlightedSprite;

        public override void AutoGetComponents()
        {
            BaseImage = GetComponent<XImage>();
        }

        public override void OnPointerEnter(PointerEventData eventData)
        {
            base.OnPointerEnter(eventData);
            // Both sprites must be assigned; if either is null the image stays unchanged on enter
            // and exit, so it never shows one sprite without the other to return to.
            if (!IsNullInstance())
            {
                BaseImage.SetSprite(HighlightedSprite);
            }
        }

        public override void OnPointerExit(PointerEventData eventData)
        {
            base.OnPointerExit(eventData);
            if (!IsNullInstance())
            {
                BaseImage.SetSprite(NormalSprite);
            }
        }

        private bool IsNullInstance()
        {
            if (NormalSprite == null)
            {
                return true;
            }

            if (HighlightedSprite == null)
            {
                return true;
            }

            return false;
        }
    }
}
