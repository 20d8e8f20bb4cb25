using System;
using System.Collections.Generic;

using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// Saved state of the character's vitals between stages. CurrentResource is the resource
    /// (mana, rage, energy or barrier) the character had when it left the last stage; 0 means
    /// nothing is saved, and the resource then starts full.
    /// </summary>
    [Serializable]
    public class VCharacterStat
    {
        public int CurrentResource;

        /// <summary>
        /// Stat values gained from synergies during the run, keyed by the StatNames string. They
        /// belong to the run and are cleared with the other in-game data.
        /// </summary>
        public Dictionary<string, float> SynergyStats = new Dictionary<string, float>();

        public void OnLoadGameData()
        {
            if (SynergyStats == null)
            {
                SynergyStats = new Dictionary<string, float>();
            }
        }

        /// <summary>
        /// Keeps the live player's current resource. Without a player the saved value stays as
        /// it is.
        /// </summary>
        public void SaveCurrentVitalValue()
        {
            TSCharacter player = Singleton<CharacterManager>.Instance.Player;
            if (player == null || player.MyVital == null)
            {
                return;
            }

            CurrentResource = Mathf.RoundToInt(player.MyVital.CurrentResource);
            Log.Info(LogTags.Vital, "[Character] 플레이어 캐릭터의 현재 자원을 저장합니다. {0}", CurrentResource);
        }

        /// <summary>
        /// Forgets the saved resource, so the next load starts it full.
        /// </summary>
        public void ResetCurrentVitalValue()
        {
            CurrentResource = 0;
        }

        public void ClearSynergyStat()
        {
            SynergyStats.Clear();
        }
    }
}
