//< CameraZoom.cs
using Cinemachine;
using UnityEngine;
using DG.Tweening;

using BeldeRen;
using ObmeRix.UserInterface;
using ObmeRix.Data;
using ObmeRix.Stage;
using Rewired;

namespace ObmeRix
{
    public class CameraZoom : XBehaviour
    {
        /// <summary>
        /// Size used by ZoomDefault; as an auto-property it stays 0 until some caller assigns it.
        /// </summary>
        public float ZoomDefaultOrthographicSize { get; set; }

        public void ZoomDefault(CinemachineVirtualCamera virtualCamera, Transform target)
        {
            MoveToTarget(virtualCamera, target, ZoomDefaultOrthographicSize);
        }

        public void Zoom(CinemachineVirtualCamera virtualCamera, Transform target, float zoomSize)
        {
            MoveToTarget(virtualCamera, target, zoomSize);
        }

        /// <summary>
        /// Snaps the camera in one step with no tween: it is placed at the target's position moved
        /// -10 on z, and its lens takes the given orthographic size.
        /// </summary>
        public void MoveToTarget(CinemachineVirtualCamera virtualCamera, Transform target, float orthographicSize)
        {
            // With either argument null, neither the position nor the size changes.
            if (virtualCamera != null && target != null)
            {
                virtualCamera.transform.position = target.position + new Vector3(0, 0, -10);
                virtualCamera.m_Lens.OrthographicSize = orthographicSize;
            }
        }
    }
}
