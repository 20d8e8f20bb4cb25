// Stand-in for Cinemachine.CinemachineExtension (Cinemachine package): a component beside a virtual camera
// that gets the camera state after each pipeline stage and may change it.
using UnityEngine;

namespace Cinemachine
{
    public abstract class CinemachineExtension : MonoBehaviour
    {
        protected abstract void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime);

        internal void InvokePostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            PostPipelineStageCallback(vcam, stage, ref state, deltaTime);
        }
    }
}
