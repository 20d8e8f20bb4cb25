using ObmeRix.Stage;
using UnityEngine;

namespace ObmeRix
{
    /// <summary> 이전 스테이지에 따른 스폰 포인트 </summary>
    [System.Serializable]
    public struct SpawnPointByRun
    {
        /// <summary>
        /// The struct is Serializable, so Unity can store these fields and edit them in the
        /// inspector.
        /// </summary>
        public StageNames PrevStage;
        public Transform SpawnPoint;
        public string SpawnAnimation;
    }
}
