/*
 * Wraps a TextMeshProUGUI with setters that skip when it is missing. Awake records its starting
 * color and font size so the reset methods can restore them later. After each SetText, the flags
 * can resize this object's RectTransform to the text's preferred height, its preferred width, or
 * both, in that order.
 */
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {

    public class XTextPro : XBehaviour {
        public TextMeshProUGUI TextPro;

        public bool IsRecttransformSizeToTextLenth; // 텍스트 내용의 길이로
        public bool IsRecttransformSizeToTextLenthX; // 텍스트 내용의 길이로

        /// <summary>
        /// Captured once in Awake. If TextPro was null then, they stay at their zero defaults, and
        /// the reset methods would apply those.
        /// </summary>
        private Color _defaultTextColor;
        private float _defaultTextFontSize;

        public override void AutoGetComponents() {
            TextPro = GetComponent<TextMeshProUGUI>();
        }

        protected void Awake() {
            if (TextPro != null) {
                _defaultTextColor = TextPro.color;
                _defaultTextFontSize = TextPro.fontSize;
            }
        }

        public void SetFont(TMP_FontAsset font) {
            if (TextPro != null) {
                TextPro.font = font;
            }
        }

        public void ResetText() {
            if (TextPro != null) {
                // Assigning null clears the shown text.
                TextPro.text = null;
            }
        }

        public void SetText(string content) {
            if (TextPro != null) {
                TextPro.text = content;
            }

            // Resizing runs after the new text is assigned, so preferredHeight and preferredWidth
            // already reflect the new content.
            if (IsRecttransformSizeToTextLenth) {
                UpdataSizeToTextLenth();
            }
            if (IsRecttransformSizeToTextLenthX) {
                UpdataSizeToTextLenthX();
            }
        }

        public void ResetTextColor() {
            if (TextPro != null) {
                TextPro.color = _defaultTextColor;
            }
        }

        public void ResetTextFontSize() {
            if (TextPro != null) {
                TextPro.fontSize = _defaultTextFontSize;
            }
        }

        public void SetTextColor(Color color) {
            if (TextPro != null) {
                TextPro.color = color;
            }
        }

        public void SetAlpha(float alpha) {
            if (TextPro != null) {
                // Keeps the current RGB and replaces only alpha.
                TextPro.color = new Color(TextPro.color.r, TextPro.color.g, TextPro.color.b, alpha);
            }
        }

        //텍스트 내용의 길이로 세로 크기를 배율 변경
        private void UpdataSizeToTextLenth() {
            // Width is copied from the text's own RectTransform, while height comes from
            // preferredHeight, the height TextMeshPro computes for the current text.
            rectTransform.sizeDelta = new Vector2(TextPro.rectTransform.sizeDelta.x, TextPro.preferredHeight);
        }

        //텍스트 내용의 길이로 가로 크기를 배율 변경
        private void UpdataSizeToTextLenthX() {
            // Height is copied from the text's RectTransform, so when both flags are set on the
            // same object this keeps the height set just before.
            rectTransform.sizeDelta = new Vector2(TextPro.preferredWidth, TextPro.rectTransform.sizeDelta.y);
        }
    }
}
