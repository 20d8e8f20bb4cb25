using BeldeRen;

namespace ObmeRix.Setting
{
    /// <summary>
    /// The language every string lookup reads. It is kept in GamePrefs as the enum's number.
    /// </summary>
    public class GameLanguage
    {
        #region Default

        private const LanguageNames DEFAULT_LANGUAGE = LanguageNames.English;

        public LanguageNames Name { get; private set; } = DEFAULT_LANGUAGE;

        /// <summary>
        /// A missing or unknown stored value falls back to English, the language every string
        /// lookup falls back to as well.
        /// </summary>
        public void Load()
        {
            LanguageNames languageName = (LanguageNames)GamePrefs.GetInt(GamePrefTypes.LANGUAGE, (int)DEFAULT_LANGUAGE);
            if (languageName != LanguageNames.English && languageName != LanguageNames.Korean)
            {
                languageName = DEFAULT_LANGUAGE;
            }

            Name = languageName;
            Log.Info(LogTags.Setting, "[Language] 언어 설정을 불러옵니다. {0}", Name);
        }

        /// <summary>
        /// Stores the language and tells the texts on screen to refresh. Choosing the current
        /// language, or None, changes nothing and sends nothing.
        /// </summary>
        public void SetLanguage(LanguageNames languageName)
        {
            if (languageName == LanguageNames.None || languageName == Name)
            {
                return;
            }

            Name = languageName;
            GamePrefs.SetInt(GamePrefTypes.LANGUAGE, (int)languageName);
            Log.Info(LogTags.Setting, "[Language] 언어를 변경합니다. {0}", Name);

            GlobalEvent.Send(GlobalEventType.GAME_LANGUAGE_CHANGED);
        }

        /// <summary>
        /// Toggles between the two languages the string sheets carry.
        /// </summary>
        public void SwitchLanguage()
        {
            if (Name == LanguageNames.Korean)
            {
                SetLanguage(LanguageNames.English);
            }
            else
            {
                SetLanguage(LanguageNames.Korean);
            }
        }

        #endregion
    }
}
