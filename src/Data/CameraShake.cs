using Cinemachine;
using ObmeRix.Setting;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// Shakes the virtual camera it sits on by one of its named shakes (CameraShakeInfo): the
    /// camera swings Amplitude units at Frequency swings a second, fading out over Duration.
    /// A running shake of higher Priority is not replaced. FourDirection swings on both axes,
    /// the others up and down. Nothing shakes while the play setting turns camera shake off.
    /// </summary>
    public class CameraShake : CinemachineExtension
    {
        public CameraShakeInfo[] Shakes;

        private CameraShakeInfo _current;
        private float _elapsed;

        public bool IsShaking => _current != null;

        public void Shake(CameraShakeNames shakeName)
        {
            if (!Singleton<GameSetting>.Instance.Play.CameraShake)
            {
                return;
            }

            CameraShakeInfo info = Find(shakeName);
            if (info == null || info.Duration <= 0f)
            {
                return;
            }

            if (_current != null && _current.Priority > info.Priority)
            {
                return;
            }

            _current = info;
            _elapsed = 0f;
        }

        public void StopShake()
        {
            _current = null;
        }

        private CameraShakeInfo Find(CameraShakeNames shakeName)
        {
            if (Shakes != null)
            {
                for (int i = 0; i < Shakes.Length; i++)
                {
                    if (Shakes[i] != null && Shakes[i].ShakeType == shakeName)
                    {
                        return Shakes[i];
                    }
                }
            }

            return null;
        }

        protected override void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            if (stage != CinemachineCore.Stage.Noise || _current == null)
            {
                return;
            }

            _elapsed += deltaTime;
            if (_elapsed >= _current.Duration)
            {
                _current = null;
                return;
            }

            float strength = _current.Amplitude * (1f - _elapsed / _current.Duration);
            float phase = 2f * Mathf.PI * _current.Frequency * _elapsed;

            Vector3 offset = new Vector3(0f, Mathf.Sin(phase) * strength, 0f);
            if (_current.ShakeType == CameraShakeNames.FourDirection)
            {
                offset.x = Mathf.Cos(phase) * strength;
            }

            state.PositionCorrection += offset;
        }
    }
}
