using Cinemachine;
using ObmeRix.Setting;

namespace ObmeRix
{
    /// <summary>
    /// An impulse source that shakes the camera on request, unless the player switched camera
    /// shake off in the play settings.
    /// </summary>
    public class TSCinemachineImpulseSource : CinemachineImpulseSource
    {
        public void Shake()
        {
            if (!Singleton<GameSetting>.Instance.Play.CameraShake)
            {
                return;
            }

            GenerateImpulse();
        }
    }
}
