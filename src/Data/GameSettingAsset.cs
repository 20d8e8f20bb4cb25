/*
 * Holds the SuffleDungeonStage setting flag as an editable asset; the flag defaults to false.
 */
using UnityEngine;

namespace ObmeRix.Data
{
    [CreateAssetMenu(fileName = "GameSetting", menuName = "ObmeRix/Scriptable/GameSetting")]
    public class GameSettingAsset : ScriptableObject
    {
        public bool SuffleDungeonStage;

        private void Save()
        {
        }
    }
}
