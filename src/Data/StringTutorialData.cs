/*
 * Holds one tutorial text in Korean and English, keyed by its ID string, with two video names and
 * two actions. Arguments tells TutorialData how many action placeholders the text holds. From that
 * count it decides whether to format the text with Action1 alone, with both actions, or not at
 * all.
 */
using System;
using ObmeRix.Data;
using ObmeRix.Setting;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class StringTutorialData : IData<string>
    {
        public string ID;
        public string Video1;
        public string Video2;
        public ActionNames Action1;
        public ActionNames Action2;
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
        /// Logs the row when the English text contains content, with each occurrence replaced by
        /// content.ToSelectString(). English must not be null here.
        /// </summary>
        private void FindString(string content)
        {
            if (English.Contains(content) == true)
            {
                string select = English.Replace(content, content.ToSelectString());
                Log.Info("Conatins {2}. {0}, {1}", ID, select, content.ToSelectString());
            }
        }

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
        /// Picks the text for a given language instead of the current setting, and languages other
        /// than English and Korean get English.
        /// </summary>
        public string GetString(LanguageNames languageName)
        {
            switch (languageName)
            {
                case LanguageNames.English: return English;
                case LanguageNames.Korean: return Korean;
            }
            return English;
        }

        public StringTutorialData Clone()
        {
            var clone = new StringTutorialData
            {
                ID = ID,
                Video1 = Video1,
                Video2 = Video2,
                Action1 = Action1,
                Action2 = Action2,
                Korean = Korean,
                English = English,
                Arguments = Arguments,
            };

            return clone;
        }
    }

}
