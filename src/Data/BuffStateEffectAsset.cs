/*
 * Wraps a buff state-effect definition as a creatable asset, with string fields kept beside it.
 * TID and Name read from Data, and Clone delegates to Data.Clone.
 */
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// 버프의 상태 이상 스크립터블 오브젝트
    /// </summary>
    [CreateAssetMenu(fileName = "Buff", menuName = "ObmeRix/Scriptable/Buff StateEffect")]
    public class BuffStateEffectAsset : XScriptableObject
    {
        public BuffStateEffectAssetData Data;
        public string BuffString;
        public string MaxStackBuffString;

        public string MaxStackHitmarkString;

        #region Property

        /// <summary>
        /// TID is Data.Name converted to int, so Data must be assigned first.
        /// </summary>
        public int TID => BitConvert.Enum32ToInt(Data.Name);
        public StateEffects Name => Data.Name;

        #endregion Property

        public BuffStateEffectAssetData Clone()
        {
            return Data.Clone();
        }
    }
}
