// Stand-in for Cinemachine.CinemachineBrain (Cinemachine package): sits on the Unity camera and, each
// LateUpdate, makes the enabled virtual camera with the highest Priority live, updates it, and moves the
// camera to its x/y (the camera keeps its own z) and sets the camera's orthographicSize from its lens. When
// the live camera changes, the position and size blend over m_DefaultBlend. Nothing is rendered.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition { m_Time = 2f };

        private CinemachineVirtualCameraBase _activeCamera;
        private bool _hasOutputState;
        private CameraState _outputState;
        private bool _isBlending;
        private CameraState _blendFrom;
        private float _blendElapsed;
        private float _blendDuration;

        public Camera OutputCamera
        {
            get { return GetComponent<Camera>(); }
        }

        public ICinemachineCamera ActiveVirtualCamera
        {
            get { return _activeCamera != null ? _activeCamera : null; }
        }

        private void LateUpdate()
        {
            float deltaTime = Time.deltaTime;
            CinemachineVirtualCameraBase live = CinemachineCore.FindLiveCamera();
            if (live == null)
            {
                _activeCamera = null;
                _isBlending = false;
                return;
            }

            if (live != _activeCamera)
            {
                float blendTime = m_DefaultBlend.BlendTime;
                _isBlending = _activeCamera != null && _hasOutputState && blendTime > 0f;
                if (_isBlending)
                {
                    _blendFrom = _outputState;
                    _blendElapsed = 0f;
                    _blendDuration = blendTime;
                }
                _activeCamera = live;
            }

            Camera outputCamera = OutputCamera;
            live.OutputAspect = outputCamera != null ? outputCamera.aspect : 1f;
            live.InternalUpdateCameraState(Vector3.up, deltaTime);
            CameraState state = live.State;

            if (_isBlending)
            {
                _blendElapsed += deltaTime;
                float weight = m_DefaultBlend.Evaluate(_blendElapsed / _blendDuration);
                Vector3 from = _blendFrom.FinalPosition;
                Vector3 to = state.FinalPosition;
                state.RawPosition = from + (to - from) * weight;
                state.PositionCorrection = Vector3.zero;
                state.Lens.OrthographicSize = _blendFrom.Lens.OrthographicSize + (state.Lens.OrthographicSize - _blendFrom.Lens.OrthographicSize) * weight;
                if (_blendElapsed >= _blendDuration)
                {
                    _isBlending = false;
                }
            }

            _outputState = state;
            _hasOutputState = true;

            Vector3 position = state.FinalPosition;
            transform.position = new Vector3(position.x, position.y, transform.position.z);
            if (outputCamera != null)
            {
                outputCamera.orthographicSize = state.Lens.OrthographicSize;
            }
        }
    }
}
