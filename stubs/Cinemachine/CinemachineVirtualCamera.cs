// Stand-in for Cinemachine.CinemachineVirtualCamera (Cinemachine package): a virtual camera with a Follow
// target, a lens and pipeline components (kept, as in Cinemachine, on a hidden child object "cm"). Each
// update the Body component places the camera; with no Body component the stand-in puts it at the Follow
// target's x/y, keeping its own z. The camera object's transform is moved to the computed position.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        private const string PipelineChildName = "cm";

        public Transform m_Follow;
        public LensSettings m_Lens = LensSettings.Default;

        private CameraState _state;

        public override CameraState State
        {
            get { return _state; }
        }

        public override Transform Follow
        {
            get { return m_Follow; }
            set { m_Follow = value; }
        }

        /// <summary>The pipeline component of type T, or null.</summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            Transform pipeline = transform.Find(PipelineChildName);
            return pipeline != null ? pipeline.GetComponent<T>() : null;
        }

        /// <summary>The pipeline component for a stage, or null.</summary>
        public CinemachineComponentBase GetCinemachineComponent(CinemachineCore.Stage stage)
        {
            Transform pipeline = transform.Find(PipelineChildName);
            if (pipeline == null)
            {
                return null;
            }
            CinemachineComponentBase[] components = pipeline.GetComponents<CinemachineComponentBase>();
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i] != null && components[i].Stage == stage)
                {
                    return components[i];
                }
            }
            return null;
        }

        /// <summary>Adds a pipeline component, replacing the one of the same stage.</summary>
        public T AddCinemachineComponent<T>() where T : CinemachineComponentBase
        {
            Transform pipeline = transform.Find(PipelineChildName);
            if (pipeline == null)
            {
                GameObject child = new GameObject(PipelineChildName);
                child.transform.SetParent(transform, false);
                pipeline = child.transform;
            }
            T component = pipeline.gameObject.AddComponent<T>();
            CinemachineComponentBase[] components = pipeline.GetComponents<CinemachineComponentBase>();
            for (int i = 0; i < components.Length; i++)
            {
                if (components[i] != component && components[i].Stage == component.Stage)
                {
                    DestroyImmediate(components[i]);
                }
            }
            return component;
        }

        public override void InternalUpdateCameraState(Vector3 worldUp, float deltaTime)
        {
            LensSettings lens = m_Lens;
            lens.Aspect = OutputAspect;
            CameraState state = new CameraState
            {
                Lens = lens,
                RawPosition = transform.position,
            };

            CinemachineComponentBase body = GetCinemachineComponent(CinemachineCore.Stage.Body);
            if (body != null && body.enabled)
            {
                body.MutateCameraState(ref state, deltaTime);
            }
            else if (Follow != null)
            {
                Vector3 target = Follow.position;
                state.RawPosition = new Vector3(target.x, target.y, state.RawPosition.z);
            }
            InvokePostPipelineStageCallback(this, CinemachineCore.Stage.Body, ref state, deltaTime);
            InvokePostPipelineStageCallback(this, CinemachineCore.Stage.Noise, ref state, deltaTime);

            _state = state;
            transform.position = state.RawPosition;
        }
    }
}
