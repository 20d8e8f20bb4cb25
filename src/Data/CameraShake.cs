using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// The shake part of the camera rig, which CameraController finds among its children. The
    /// shakes themselves run through TSCinemachineImpulseSource; nothing calls into this part.
    /// </summary>
    public class CameraShake : XBehaviour
    {
    }
}
