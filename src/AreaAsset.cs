/*
 * Holds one area's AreaAssetData as a scriptable asset, and Name reads straight through to that
 * data.
 */
using ObmeRix.Data;
using ObmeRix.Stage;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 지역 스크립터블 오브젝트
    /// </summary>
    [CreateAssetMenu(fileName = "Area", menuName = "ObmeRix/Scriptable/Area")]
    public class AreaAsset : XScriptableObject
    {
        public AreaAssetData Data;

        public AreaNames Name => Data.Name;
    }
}
