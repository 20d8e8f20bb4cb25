// Stand-in for TMPro.TMP_Text (TextMesh Pro): the text and its settings. Nothing is drawn; the
// preferred size is estimated from the visible characters (rich-text tags removed, a <sprite> tag
// counted as one character): width = longest line * fontSize * 0.5, height =
// line count * fontSize * 1.2, where with word wrapping a line longer than the rect's width takes
// several lines.
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        #region Size estimate constants

        private const float CharacterWidthPerFontSize = 0.5f;
        private const float LineHeightPerFontSize = 1.2f;

        [SerializeField]
        protected string m_text = string.Empty;

        [SerializeField]
        protected TMP_FontAsset m_fontAsset;

        [SerializeField]
        protected float m_fontSize = 36f;

        [SerializeField]
        protected FontStyles m_fontStyle = FontStyles.Normal;

        [SerializeField]
        protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;

        [SerializeField]
        protected bool m_enableWordWrapping = true;

        [SerializeField]
        protected TMP_SpriteAsset m_spriteAsset;

        [SerializeField]
        protected bool m_isRichText = true;

        /// <summary>
        /// A null value is stored as the empty string. A change marks the layout for a rebuild.
        /// </summary>
        public virtual string text
        {
            get { return m_text; }
            set
            {
                string newText = value ?? string.Empty;
                if (m_text == newText)
                {
                    return;
                }

                m_text = newText;
                SetVerticesDirty();
                SetLayoutDirty();
            }
        }

        public void SetText(string sourceText)
        {
            SetText(sourceText, true);
        }

        public void SetText(string sourceText, bool syncTextInputBox)
        {
            text = sourceText;
        }

        public TMP_FontAsset font
        {
            get { return m_fontAsset; }
            set
            {
                if (m_fontAsset == value)
                {
                    return;
                }

                m_fontAsset = value;
                SetLayoutDirty();
            }
        }

        public float fontSize
        {
            get { return m_fontSize; }
            set
            {
                if (m_fontSize == value)
                {
                    return;
                }

                m_fontSize = value;
                SetLayoutDirty();
            }
        }

        public FontStyles fontStyle
        {
            get { return m_fontStyle; }
            set
            {
                if (m_fontStyle == value)
                {
                    return;
                }

                m_fontStyle = value;
                SetLayoutDirty();
            }
        }

        public TextAlignmentOptions alignment
        {
            get { return m_textAlignment; }
            // The alignment setter marks nothing dirty here, while TextMesh Pro redraws the text
            // when the alignment changes.
            set { m_textAlignment = value; }
        }

        public TMP_SpriteAsset spriteAsset
        {
            get { return m_spriteAsset; }
            set { m_spriteAsset = value; }
        }

        #endregion

        #region Preferred size

        public virtual float preferredWidth
        {
            get
            {
                // The font asset and font style play no part in this estimate, while TextMesh Pro
                // measures glyphs from the font asset, so a bold style or another font changes its
                // size there but not here.
                float longest = 0f;
                List<string> lines = GetDisplayLines();
                for (int i = 0; i < lines.Count; i++)
                {
                    longest = Mathf.Max(longest, GetLineWidth(lines[i]));
                }

                return longest;
            }
        }

        public virtual float preferredHeight
        {
            get
            {
                List<string> lines = GetDisplayLines();
                float availableWidth = 0f;
                if (m_enableWordWrapping && rectTransform != null)
                {
                    availableWidth = rectTransform.rect.width;
                }

                int lineCount = 0;
                for (int i = 0; i < lines.Count; i++)
                {
                    float lineWidth = GetLineWidth(lines[i]);
                    if (availableWidth > 0f && lineWidth > availableWidth)
                    {
                        // A line is split here by width alone, not at word boundaries as in
                        // TextMesh Pro, so the line count can differ from what TextMesh Pro gives.
                        lineCount += Mathf.CeilToInt(lineWidth / availableWidth);
                    }
                    else
                    {
                        lineCount += 1;
                    }
                }

                return lineCount * m_fontSize * LineHeightPerFontSize;
            }
        }

        private float GetLineWidth(string line)
        {
            int characters = line.Length;
            if (characters == 0)
            {
                return 0f;
            }

            return characters * m_fontSize * CharacterWidthPerFontSize;
        }

        /// <summary>
        /// The visible lines: rich-text tags removed (a sprite tag leaves one character, a br tag
        /// breaks the line). An empty text has no lines.
        /// </summary>
        private List<string> GetDisplayLines()
        {
            var lines = new List<string>();
            if (string.IsNullOrEmpty(m_text))
            {
                return lines;
            }

            var current = new StringBuilder();
            int i = 0;
            while (i < m_text.Length)
            {
                char c = m_text[i];
                if (c == '\n')
                {
                    lines.Add(current.ToString());
                    current.Length = 0;
                    i++;
                    continue;
                }

                if (m_isRichText && c == '<')
                {
                    // Any span from a < to the next > is dropped here as a tag, while TextMesh Pro
                    // shows a tag it does not recognize as plain text.
                    int close = m_text.IndexOf('>', i + 1);
                    if (close > i)
                    {
                        string tag = m_text.Substring(i + 1, close - i - 1).Trim().ToLowerInvariant();
                        if (tag == "br")
                        {
                            lines.Add(current.ToString());
                            current.Length = 0;
                        }
                        else if (tag.StartsWith("sprite"))
                        {
                            current.Append(' ');
                        }

                        i = close + 1;
                        continue;
                    }
                }

                if (c != '\r')
                {
                    current.Append(c);
                }

                i++;
            }

            lines.Add(current.ToString());
            return lines;
        }

        #endregion
    }
}
