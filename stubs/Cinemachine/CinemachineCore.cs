// Stand-in for Cinemachine.CinemachineCore (Cinemachine package): the pipeline stages, and (internal) the
// list of enabled virtual cameras the brain chooses the live one from: the highest Priority, the most
// recently enabled on a tie.
using System.Collections.Generic;

namespace Cinemachine
{
    public sealed class CinemachineCore
    {
        public enum Stage
        {
            Body,
            Noise,
        }

        private static readonly List<CinemachineVirtualCameraBase> s_activeCameras = new List<CinemachineVirtualCameraBase>();

        private CinemachineCore()
        {
        }

        internal static void AddActiveCamera(CinemachineVirtualCameraBase vcam)
        {
            s_activeCameras.Remove(vcam);
            s_activeCameras.Insert(0, vcam);
        }

        internal static void RemoveActiveCamera(CinemachineVirtualCameraBase vcam)
        {
            s_activeCameras.Remove(vcam);
        }

        internal static CinemachineVirtualCameraBase FindLiveCamera()
        {
            CinemachineVirtualCameraBase live = null;
            for (int i = s_activeCameras.Count - 1; i >= 0; i--)
            {
                if (i >= s_activeCameras.Count)
                {
                    continue;
                }
                CinemachineVirtualCameraBase vcam = s_activeCameras[i];
                if (vcam == null)
                {
                    s_activeCameras.RemoveAt(i);
                    continue;
                }
                if (!vcam.isActiveAndEnabled)
                {
                    continue;
                }
                // Walking from the oldest to the newest, a tie goes to the newer camera.
                if (live == null || vcam.Priority >= live.Priority)
                {
                    live = vcam;
                }
            }
            return live;
        }
    }
}
