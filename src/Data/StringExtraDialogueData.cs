/*
 * Holds one extra dialogue line for a stage with its talker, order and indices, plus Korean and
 * English text, keyed directly by the ID string. ParseData and OnLoadData do nothing, so the row
 * is usable as loaded. GetValue chooses the text by a language name string and GetString by the
 * game setting.
 */
using System;

using ObmeRix.Setting;
using ObmeRix.Stage;

namespace ObmeRix.Data
{
    [Serializable]
    public class StringExtraDialogueData : IData<string>
    {
        public string       ID;
        public StageNames   Stage;
        public string       Talker;
        public int          Order;
        public int          TalkIndex;
        public int          TalkerIndex;
        public string       Korean;
        public string       English;


        public string GetKey()
        {
            return ID;
        }

        /// <summary>
        /// Unknown or null language strings fall back to Korean here, while GetString falls back to
        /// English.
        /// </summary>
        public string GetValue(string language)
        {
            switch (language)
            {
                case nameof(LanguageNames.Korean):
                    return Korean;
                case nameof(LanguageNames.English):
                    return English;
                default:
                    return Korean;
            }
        }

        public void ParseData() { }

        public void OnLoadData() { }

        public string GetString()
        {
            switch (Singleton<GameSetting>.Instance.Language.Name)
            {
                case LanguageNames.English: return English;
                case LanguageNames.Korean: return Korean;
            }
            return English;
        }

        /// <summary>
        /// Copies every field, and since strings are immutable the clone is independent of the
        /// source.
        /// </summary>
        public StringExtraDialogueData Clone()
        {
            var clone = new StringExtraDialogueData
            {
                ID = ID,
                Stage = Stage,
                Talker = Talker,
                Order = Order,
                TalkIndex = TalkIndex,
                TalkerIndex = TalkerIndex,
                Korean = Korean,
                English = English,
            };

            return clone;
        }
    }
}
