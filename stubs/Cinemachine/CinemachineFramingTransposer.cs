// Stand-in for Cinemachine.CinemachineFramingTransposer (Cinemachine package): the Body component that keeps
// the Follow target framed. The stand-in always centres it: the camera goes to the target's x/y and keeps
// its own z. Look-ahead, damping and soft-zone settings are held for the callers that tune them but are not
// applied, so the camera position is exact every frame.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineFramingTransposer : CinemachineComponentBase
    {
        public float m_LookaheadTime;
        public float m_XDamping = 1f;
        public float m_SoftZoneWidth = 0.8f;

        public override CinemachineCore.Stage Stage
        {
            get { return CinemachineCore.Stage.Body; }
        }

        public override void MutateCameraState(ref CameraState curState, float deltaTime)
        {
            Transform target = FollowTarget;
            if (target == null)
            {
                return;
            }
            Vector3 position = target.position;
            curState.RawPosition = new Vector3(position.x, position.y, curState.RawPosition.z);
        }
    }
}
