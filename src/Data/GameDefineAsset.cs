/*
 * Holds damage reduction and critical chance limits as an editable asset.
 */
using UnityEngine;

namespace ObmeRix.Data
{
    [CreateAssetMenu(fileName = "GameDefine", menuName = "ObmeRix/Scriptable/Define")]
    public class GameDefineAsset : ScriptableObject
    {
        /// <summary>
        /// The defaults are written as fractions of 1, such as 0.8.
        /// </summary>
        public float MAX_DAMAGE_ARMOR_REDUCTION_RATE    = 0.8f;
        public float MAX_DAMAGE_RESISTANCE_REDUCTION_RATE = 0.4f;
        public float MAX_DAMAGE_REDUCTION_RATE          = 0.5f;
        public float MAX_CRITICAL_CHANCE_RATE           = 0.75f;
    }
}
