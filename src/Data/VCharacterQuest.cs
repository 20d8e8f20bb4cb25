/*
 * Records which quests a character has completed in a dictionary keyed by quest name, with enum
 * overloads forwarding the enum's name string. The first completion of a quest logs it and shows
 * its soliloquy line. Re-completing a quest does nothing until it is unregistered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public partial class VCharacterQuest
    {
        /// <summary>
        /// Keys are QuestNames name strings; an entry set to false counts the same as a missing
        /// one.
        /// </summary>
        public Dictionary<string, bool> QuestStatus;

        public VCharacterQuest()
        {
            this.QuestStatus = new Dictionary<string, bool>();
        }

        public void Complete(QuestNames questName)
        {
            this.Complete(questName.ToString());
        }

        public void Unregister(QuestNames questName)
        {
            this.Unregister(questName.ToString());
        }

        public bool IsCompleted(QuestNames questName)
        {
            return this.IsCompleted(questName.ToString());
        }

        /// <summary>
        /// Handles three cases: a missing key is added as true, a false entry is flipped to true,
        /// and an already-true entry returns early. As a result, the soliloquy and log only happen
        /// on the transition to completed.
        /// </summary>
        private void Complete(string questName)
        {
            if (!this.QuestStatus.ContainsKey(questName))
            {
                this.QuestStatus.Add(questName, true);
            }
            else if (!this.QuestStatus[questName])
            {
                this.QuestStatus[questName] = true;
            }
            else
            {
                return;
            }

            this.SpawnQuestSoliloquy(questName);
            Log.Info(LogTags.Quest, "{0} 퀘스트를 완료합니다.", questName.GetQuestString());
        }

        /// <summary>
        /// Removing the entry makes IsCompleted false and lets a later Complete show the soliloquy
        /// again.
        /// </summary>
        private void Unregister(string questName)
        {
            if (this.QuestStatus.ContainsKey(questName))
            {
                this.QuestStatus.Remove(questName);
                Log.Info(LogTags.Quest, "완료한 {0} 퀘스트를 삭제합니다.", questName.GetQuestString());
            }
        }

        private bool IsCompleted(string questName)
        {
            if (this.QuestStatus.TryGetValue(questName, out bool isCompleted))
            {
                return isCompleted;
            }

            return false;
        }

        /// <summary>
        /// Shows the quest's completion line ("QuestNames_&lt;quest&gt;_Soliloquy") as the
        /// character's soliloquy; a quest without one shows nothing.
        /// </summary>
        private void SpawnQuestSoliloquy(string questName)
        {
            string content = StringGetter.GetString("QuestNames_" + questName + "_Soliloquy");
            // Also skips when no UIManager instance exists, so completing quests works without the
            // UI.
            if (!string.IsNullOrEmpty(content) && XStaticBehaiour<UserInterface.UIManager>.Instance != null)
            {
                XStaticBehaiour<UserInterface.UIManager>.Instance.SpawnSoliloquy(content);
            }
        }
    }
}
