using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// 카메라 설정 스크립터블 오브젝트.
    /// The framing of the player camera (damping, look-ahead, soft zone) and the blend time
    /// between virtual cameras that CameraController.Setup applies.
    /// </summary>
    [CreateAssetMenu(fileName = "Camera", menuName = "ObmeRix/Scriptable/Camera")]
    public class CameraAsset : XScriptableObject
    {
        /// <summary>
        /// Seconds the brain takes to blend from one live camera to the next.
        /// </summary>
        public float DefaultBlendTime = 2f;

        /// <summary>
        /// How slowly the camera catches up with the target on x. 0 follows at once.
        /// </summary>
        public float XDamping = 1f;

        /// <summary>
        /// Seconds ahead of the target's motion the camera frames.
        /// </summary>
        public float LookaheadTime;

        /// <summary>
        /// Width of the screen zone (0 to 2) the target may move in before the camera follows.
        /// </summary>
        public float SoftZoneWidth = 0.8f;
    }
}
