/*
 * Holds one dialogue line with its Korean and English text and the quest, item and NPC values
 * attached to it, keyed by the NPC's integer value. GetString picks the text for the language in
 * the game settings, and Clone copies every field into a new row.
 */
using System;

using ObmeRix.Setting;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class DialogueStringData : IData<int>
    {
        public string        Korean;
        public string        English;
        public DialogueTypes Type;
        public QuestNames    ConditionQuest;
        public QuestNames    CompleteQuest;
        public ItemNames     AcquireItem;
        public ItemNames     DiscardItem;
        public NPCNames      NPC;
        public NPCNames      Speaker;
        public NPCNames      Portrait;
        public int           Order;
        public int           Index;


        public bool IsValid()
        { return NPC != NPCNames.None; }

        /// <summary>
        /// Rows for the same NPC return the same key, since Order and Index are not part of it.
        /// </summary>
        public int GetKey()
        {
            return NPC.ToInt();
        }

        public void ParseData() { }

        public void OnLoadData() { }

        public string GetString()
        {
            // English and Korean map to their own text, and any other language falls through to
            // English.
            switch (Singleton<GameSetting>.Instance.Language.Name)
            {
                case LanguageNames.English: return English;
                case LanguageNames.Korean: return Korean;
            }
            return English;
        }

        public DialogueStringData Clone()
        {
            var clone = new DialogueStringData
            {
                NPC            = NPC,
                Type           = Type,
                ConditionQuest = ConditionQuest,
                CompleteQuest  = CompleteQuest,
                AcquireItem    = AcquireItem,
                DiscardItem    = DiscardItem,
                Speaker        = Speaker,
                Portrait       = Portrait,
                Order          = Order,
                Index          = Index,
                Korean         = Korean,
                English        = English,
            };

            return clone;
        }
    }
}
