// Stand-in for Cinemachine.CinemachineVirtualCameraBase (Cinemachine package): base of the virtual cameras.
// An enabled one is a candidate for the brain; the brain makes the one with the highest Priority live and
// asks it each LateUpdate for its CameraState. The CinemachineExtension components on the same object get
// the state after each pipeline stage.
using UnityEngine;

namespace Cinemachine
{
    public abstract class CinemachineVirtualCameraBase : MonoBehaviour, ICinemachineCamera
    {
        public int m_Priority = 10;

        /// <summary>Aspect of the brain's output camera, set by the brain before each update.</summary>
        internal float OutputAspect = 1f;

        public int Priority
        {
            get { return m_Priority; }
            set { m_Priority = value; }
        }

        public abstract CameraState State { get; }

        public abstract Transform Follow { get; set; }

        /// <summary>Computes State for this frame.</summary>
        public abstract void InternalUpdateCameraState(Vector3 worldUp, float deltaTime);

        protected virtual void OnEnable()
        {
            CinemachineCore.AddActiveCamera(this);
        }

        protected virtual void OnDisable()
        {
            CinemachineCore.RemoveActiveCamera(this);
        }

        protected virtual void OnDestroy()
        {
            CinemachineCore.RemoveActiveCamera(this);
        }

        /// <summary>Gives the state to every enabled extension on this object after a pipeline stage.</summary>
        protected void InvokePostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState newState, float deltaTime)
        {
            CinemachineExtension[] extensions = GetComponents<CinemachineExtension>();
            for (int i = 0; i < extensions.Length; i++)
            {
                if (extensions[i] != null && extensions[i].enabled)
                {
                    extensions[i].InvokePostPipelineStageCallback(vcam, stage, ref newState, deltaTime);
                }
            }
        }
    }
}
