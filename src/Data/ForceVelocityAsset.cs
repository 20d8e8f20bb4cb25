/*
 * Wraps a forced movement definition (ForceVelocityAssetData) as a creatable asset, with string
 * fields kept beside it. Its load runs the base load and then the data's own OnLoadData.
 */
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// 짧은 기간 강제로 특정 방향으로 이동 또는 가속하는 스크립터블 오브젝트.
    /// FV = Force Velocity
    /// </summary>
    [CreateAssetMenu(fileName = "ForceVelocityAsset", menuName = "ObmeRix/Scriptable/ForceVelocity")]
    public class ForceVelocityAsset : XScriptableObject
    {
        public ForceVelocityAssetData Data;
        public string TargetString;

        public string MotionString;

        public string DestinationString;

        public string FaceOnStartString;

        public string FaceWhileMoveString;

        public string FaceOnEndString;

        public FVNames Name => Data.Name;

        /// <summary>
        /// TID is derived from Name, so it always follows Data.Name.
        /// </summary>
        public int TID => BitConvert.Enum32ToInt(Name);

        public override void OnLoadData()
        {
            base.OnLoadData();

            Data.OnLoadData();
        }
    }
}
