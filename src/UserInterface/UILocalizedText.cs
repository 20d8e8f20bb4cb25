using BeldeRen;
using TMPro;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// A text that shows the string under StringKey in the current language
    /// (GameSetting.Language, through StringGetter) and shows it again when the language changes.
    /// SetText with a plain string shows that string instead and drops the key, so a language
    /// change leaves it alone. A sprite text (key glyphs) set with SetSpriteText is shown in front
    /// of the content.
    /// </summary>
    public class UILocalizedText : XTextPro
    {
        public string StringKey;

        private string _content;
        private string _spriteText;

        protected override void OnStart()
        {
            base.OnStart();

            if (!string.IsNullOrEmpty(StringKey))
            {
                Refresh();
            }
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent.Register(GlobalEventType.GAME_LANGUAGE_CHANGED, OnLanguageChanged);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent.Unregister(GlobalEventType.GAME_LANGUAGE_CHANGED, OnLanguageChanged);
        }

        private void OnLanguageChanged()
        {
            if (!string.IsNullOrEmpty(StringKey))
            {
                Refresh();
            }
        }

        #region Content

        /// <summary>
        /// Shows the string under key.
        /// </summary>
        public void SetStringKey(string key)
        {
            StringKey = key;
            Refresh();
        }

        /// <summary>
        /// Reads the string under StringKey again in the current language. An empty key shows an
        /// empty text.
        /// </summary>
        public void Refresh()
        {
            _content = StringGetter.GetString(StringKey);
            Apply();
        }

        /// <summary>
        /// Shows content as it is and drops the string key.
        /// </summary>
        public new void SetText(string content)
        {
            StringKey = null;
            _content = content;
            Apply();
        }

        /// <summary>
        /// Key glyphs (TextMeshPro sprite tags) shown in front of the content; empty removes them.
        /// </summary>
        public void SetSpriteText(string spriteText)
        {
            _spriteText = spriteText;
            Apply();
        }

        private void Apply()
        {
            if (string.IsNullOrEmpty(_spriteText))
            {
                base.SetText(_content);
            }
            else if (string.IsNullOrEmpty(_content))
            {
                base.SetText(_spriteText);
            }
            else
            {
                base.SetText(_spriteText + " " + _content);
            }
        }

        #endregion

        #region Style

        public void SetSpriteAsset(TMP_SpriteAsset spriteAsset)
        {
            if (TextPro != null)
            {
                TextPro.spriteAsset = spriteAsset;
            }
        }

        public void SetAlignment(TextAlignmentOptions alignment)
        {
            if (TextPro != null)
            {
                TextPro.alignment = alignment;
            }
        }

        public void SetFontSize(int fontSize)
        {
            if (TextPro != null)
            {
                TextPro.fontSize = fontSize;
            }
        }

        public void SetFontStyle(FontStyles fontStyle)
        {
            if (TextPro != null)
            {
                TextPro.fontStyle = fontStyle;
            }
        }

        #endregion
    }
}
