/*
 * Wraps a UI Image in setters that do nothing when the Image is missing. SetSprite also keeps the
 * current sprite when given null or when a name does not resolve. When AllIn1SpriteShaderClone is
 * set, Awake asks TSImageEx to create a clone material for this image.
 */
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {

    public class XImage : XBehaviour {
        public Image Image;
        public bool AllIn1SpriteShaderClone;

        #region MonoBehaviour

        public override void AutoGetComponents() {
            Image = GetComponent<Image>();
        }

        private void Awake() {
            if (AllIn1SpriteShaderClone) {
                TSImageEx.CreateCloneMaterial(Image);
            }
        }
        #endregion

        public void SetSprite(string spriteName) {
            if (Image != null) {
                // Looks the sprite up by name each call. If ResourcesManager returns null, the
                // current sprite stays.
                Sprite sprite = ResourcesManager.LoadSprite(spriteName);
                if (sprite != null) {
                    Image.sprite = sprite;
                }
            }
        }

        public void SetSprite(Sprite sprite) {
            if (Image != null && sprite != null) {
                Image.sprite = sprite;
            }
        }

        public void SetAlpha(float alpha) {
            if (Image != null) {
                Color color = Image.color;
                // Only alpha is replaced. The red, green and blue channels are carried over from
                // the current color.
                Image.color = new Color(color.r, color.g, color.b, alpha);
            }
        }

        public void SetNativeSize() {
            if (Image != null) {
                Image.SetNativeSize();
            }
        }

        public void SetFillAmount(float fillAmount) {
            if (Image != null) {
                // Clamped to the 0–1 range, so 1.3 becomes 1 and -0.2 becomes 0.
                Image.fillAmount = Mathf.Clamp01(fillAmount);
            }
        }
    }
}
