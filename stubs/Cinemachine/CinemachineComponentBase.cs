// Stand-in for Cinemachine.CinemachineComponentBase (Cinemachine package): a pipeline component of a virtual
// camera (the stand-in runs the Body stage). It lives on the camera's "cm" child and changes the state in
// its stage.
using UnityEngine;

namespace Cinemachine
{
    public abstract class CinemachineComponentBase : MonoBehaviour
    {
        /// <summary>The Follow target of the virtual camera this component belongs to.</summary>
        public Transform FollowTarget
        {
            get
            {
                CinemachineVirtualCameraBase vcam = GetComponentInParent<CinemachineVirtualCameraBase>();
                return vcam != null ? vcam.Follow : null;
            }
        }

        public abstract CinemachineCore.Stage Stage { get; }

        public abstract void MutateCameraState(ref CameraState curState, float deltaTime);
    }
}
