/*
 * Holds one stage's data as an asset. Name reads through to Data, so it needs Data assigned.
 */
using ObmeRix.Stage;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// 스테이지 스크립터블 오브젝트
    /// </summary>
    [CreateAssetMenu(fileName = "Stage", menuName = "ObmeRix/Scriptable/Stage")]
    public class StageAsset : XScriptableObject
    {
        public StageAssetData Data;

        public StageNames Name => Data.Name;
    }
}
