/*
 * Keeps per-NPC unlock flags keyed by NPC name; a name with no entry counts as locked.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    [Serializable]
    public class VNPC
    {
        public Dictionary<string, bool> Status;

        public VNPC()
        {
            this.Status = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Only changes an existing entry; locking an unknown name adds nothing, and it still reads
        /// as locked.
        /// </summary>
        public void Lock(string npcName)
        {
            if (this.Status.ContainsKey(npcName))
            {
                this.Status[npcName] = false;
            }
        }

        /// <summary>
        /// Adds or sets the flag to true and logs every time, even when the NPC is already
        /// unlocked.
        /// </summary>
        public void Unlock(string npcName)
        {
            if (!this.Status.ContainsKey(npcName))
            {
                this.Status.Add(npcName, true);
            }
            else
            {
                this.Status[npcName] = true;
            }

            Log.Info(LogTags.NPC, "NPC({0})를 해금합니다.", npcName.GetNPCString());
        }

        public bool IsUnlocked(string npcName)
        {
            if (this.Status.TryGetValue(npcName, out bool unlocked))
            {
                return unlocked;
            }

            return false;
        }
    }
}
