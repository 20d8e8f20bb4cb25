/*
 * Timeline signal that changes the camera's confining 2D shape. One call applies the assigned
 * collider. The other two both hand the camera manager back its default boundary.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class CameraBoundarySignal : TimelineSignal
    {
        public Collider2D CustomBoundingShape2D;

        public override void AutoNaming()
        {
        }

        /// <summary>
        /// With no collider assigned, the call does nothing and the current boundary stays in
        /// place.
        /// </summary>
        public void SetCustomBoundingShape2D()
        {
            if (CustomBoundingShape2D != null)
            {
                CameraManager.Instance.SetCustomBoundingShape2D(CustomBoundingShape2D);
            }
        }

        public void SetDefaultBoundingShape2D()
        {
            CameraManager.Instance.ResetBoundingShape2D();
        }

        public void ResetBoundingShape2D()
        {
            CameraManager.Instance.ResetBoundingShape2D();
        }
    }
}
