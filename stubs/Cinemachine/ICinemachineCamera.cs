// Stand-in for Cinemachine.ICinemachineCamera (Cinemachine package): what the brain knows of a camera it
// can make live.
using UnityEngine;

namespace Cinemachine
{
    public interface ICinemachineCamera
    {
        string Name { get; }
        int Priority { get; set; }
        GameObject VirtualCameraGameObject { get; }
        CameraState State { get; }
        Transform Follow { get; set; }
        Transform LookAt { get; set; }
    }
}
