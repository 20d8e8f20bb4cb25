/*
 * Shows one game element as an icon and a localized name, then widens its own rect to fit both.
 * Refresh runs icon, then name, then size. That order lets RefreshSize read the child widths after
 * the sprite and text have been set.
 */
using UnityEngine;
using UnityEngine.UI;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Resource;

namespace ObmeRix.UserInterface
{
    public class UISkillDetailsAttribute : XBehaviour
    {
        public Image IconImage;
        public UILocalizedText NameText;

        public override void AutoGetComponents()
        {
            this.IconImage = base.GetComponentInChildren<Image>();
            this.NameText = base.GetComponentInChildren<UILocalizedText>();
        }

        public void Refresh(GameElements element)
        {
            this.SetIconImage(element);
            this.SetNameText(element);
            this.RefreshSize();
        }

        private void SetIconImage(GameElements element)
        {
            if (this.IconImage != null)
            {
                // The sprite name comes from the element. When no sprite loads, the icon is hidden
                // instead of keeping the previous sprite.
                Sprite sprite = ResourcesManager.LoadSprite(TSSpriteEx.GetSpriteName(element));
                if (sprite != null)
                {
                    this.IconImage.SetActive(true);
                    this.IconImage.SetSprite(sprite, false);
                }
                else
                {
                    this.IconImage.SetActive(false);
                }
            }
        }

        private void SetNameText(GameElements element)
        {
            if (this.NameText != null)
            {
                this.NameText.SetText(StringGetter.GetString(element));
            }
        }

        private void RefreshSize()
        {
            if (this.IconImage != null && this.NameText != null)
            {
                // Width is the icon width plus the name width, for example 40 + 120 = 160, and the
                // height is kept. A hidden icon still adds its width.
                float width = this.IconImage.rectTransform.sizeDelta.x + this.NameText.rectTransform.sizeDelta.x;
                float height = this.rectTransform.sizeDelta.y;
                this.rectTransform.sizeDelta = new Vector2(width, height);
            }
        }
    }
}
