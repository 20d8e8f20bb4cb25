/*
 * Timeline signal that zooms the camera onto Target at one of two set sizes, or back to the
 * default zoom on the player.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class CameraZoomSignal : TimelineSignal
    {
        public Transform Target;
        public float ZoomInSize;
        public float ZoomOutSize;

        public void CameraZoomIn()
        {
            CameraManager.Instance.Zoom(Target, ZoomInSize);
        }

        public void CameraZoomOut()
        {
            CameraManager.Instance.Zoom(Target, ZoomOutSize);
        }

        /// <summary>
        /// Uses the player's transform here, not Target.
        /// </summary>
        public void CameraZoomDefault()
        {
            CameraManager.Instance.ZoomDefault(CharacterManager.Instance.Player.transform);
        }
    }
}
