/*
 * Holds one hitmark's data as an asset; loading and cloning are passed through to that data.
 */
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// 히트마크 스크립터블 오브젝트
    /// </summary>
    [CreateAssetMenu(fileName = "Hitmark", menuName = "ObmeRix/Scriptable/Hitmark")]
    public class HitmarkAsset : XScriptableObject
    {
        public HitmarkAssetData Data;

        public HitmarkNames Name => Data.Name;

        public override void OnLoadData()
        {
            base.OnLoadData();

            Data.OnLoadData();
        }

        /// <summary>
        /// The copy's damage entries can change without touching this asset.
        /// </summary>
        public HitmarkAssetData Clone()
        {
            return Data.Clone();
        }
    }
}
