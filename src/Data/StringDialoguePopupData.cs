/*
 * Holds a popup line for an NPC in Korean and English, keyed by the NPC name's integer value after
 * ParseData. GetValue picks the text by a language name string and GetString by the language in
 * the game settings, and the two fall back to different languages.
 */
using System;
using ObmeRix.Setting;

namespace ObmeRix.Data
{
    [Serializable]
    public class StringDialoguePopupData : IData<int>
    {
        public int     TID;
        public NPCNames Name;
        public int     Index;
        public string  Korean;
        public string  English;


        public int GetKey()
        {
            return TID;
        }

        /// <summary>
        /// Matches the nameof strings "Korean" and "English"; any other string, including null,
        /// returns Korean.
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

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt<NPCNames>(Name);
        }

        public void OnLoadData()
        {

        }

        public string GetString()
        {
            // Any language other than English or Korean returns English, unlike GetValue.
            switch (Singleton<GameSetting>.Instance.Language.Name)
            {
                case LanguageNames.English: return English;
                case LanguageNames.Korean: return Korean;
            }
            return English;
        }

        public StringDialoguePopupData Clone()
        {
            var clone = new StringDialoguePopupData
            {
                TID = TID,
                Name = Name,
                Index = Index,
                Korean = Korean,
                English = English,
            };

            return clone;
        }
    }
}
