using System;

using ObmeRix.Setting;

namespace ObmeRix.Data
{
    /// <summary>
    /// One text row of the String sheets, keyed by ID. Arguments is the number of {n} slots the
    /// text carries, which the format helpers fill.
    /// </summary>
    [Serializable]
    public class StringData : IData<string>
    {
        public string ID;
        public string Korean;
        public string English;
        public int Arguments; //인자 개수

        public string GetKey()
        {
            return ID;
        }

        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }

        /// <summary>
        /// Reads the current language setting on every call. Any language other than English or
        /// Korean falls back to English.
        /// </summary>
        public string GetString()
        {
            return GetString(Singleton<GameSetting>.Instance.Language.Name);
        }

        public string GetString(LanguageNames languageName)
        {
            switch (languageName)
            {
                case LanguageNames.English: return English;
                case LanguageNames.Korean: return Korean;
            }
            return English;
        }

        public StringData Clone()
        {
            var clone = new StringData
            {
                ID = ID,
                Korean = Korean,
                English = English,
                Arguments = Arguments,
            };

            return clone;
        }
    }
}
