// Stand-in for Cinemachine.CameraState (Cinemachine package): the camera pose and lens a virtual camera
// computes in one update. Extensions move the result through PositionCorrection.
using UnityEngine;

namespace Cinemachine
{
    public struct CameraState
    {
        public LensSettings Lens;
        public Vector3 RawPosition;
        public Vector3 PositionCorrection;

        public Vector3 FinalPosition
        {
            get { return RawPosition + PositionCorrection; }
        }
    }
}
