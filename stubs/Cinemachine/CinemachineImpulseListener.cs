// Stand-in for Cinemachine.CinemachineImpulseListener (Cinemachine package): an extension that adds the live
// impulses, times m_Gain, to its virtual camera's position after the Noise stage.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineImpulseListener : CinemachineExtension
    {
        public float m_Gain = 1f;

        protected override void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            if (stage == CinemachineCore.Stage.Noise)
            {
                Vector3 impulse = CinemachineImpulseManager.GetImpulse();
                state.PositionCorrection += impulse * m_Gain;
            }
        }
    }
}
