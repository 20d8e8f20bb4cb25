using Cinemachine;

namespace ObmeRix.Data
{
    /// <summary>
    /// The game's virtual camera: a Cinemachine virtual camera whose framing transposer takes
    /// its settings from a CameraAsset.
    /// </summary>
    public class TSVirtualCamera : CinemachineVirtualCamera
    {
        /// <summary>
        /// The Body component that frames the Follow target; null when the camera has none.
        /// </summary>
        public CinemachineFramingTransposer Transposer => GetCinemachineComponent<CinemachineFramingTransposer>();

        public void Setup(CameraAsset asset)
        {
            CinemachineFramingTransposer transposer = Transposer;
            if (transposer == null)
            {
                return;
            }

            transposer.m_XDamping = asset.XDamping;
            transposer.m_LookaheadTime = asset.LookaheadTime;
            transposer.m_SoftZoneWidth = asset.SoftZoneWidth;
        }
    }
}
