using BeldeRen;
using Lean.Pool;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// Keeps a UI element over a world object. On a world-space canvas the element takes the
    /// target's world position plus WorldOffset; on a screen-space canvas that world point is
    /// turned into a screen position with the main camera. The position follows in LateUpdate,
    /// after the target has moved for the frame. Disabling the component stops the following.
    /// </summary>
    public class UIFollowObject : XBehaviour, IPoolable
    {
        public Transform Target;
        public Vector3 WorldOffset;
        public bool IsWorldSpaceCanvas = true;

        /// <summary>
        /// Follows target from now on and moves there at once, so the element is never drawn at
        /// its old place for a frame.
        /// </summary>
        public void Setup(Transform target)
        {
            Target = target;
            Follow();
        }

        public void OnSpawn()
        {
        }

        /// <summary>
        /// A pooled element forgets its target, so its next use (which may not call Setup) does
        /// not follow the old one.
        /// </summary>
        public void OnDespawn()
        {
            Target = null;
        }

        private void LateUpdate()
        {
            Follow();
        }

        /// <summary>
        /// A target that is gone leaves the element where it was.
        /// </summary>
        private void Follow()
        {
            if (Target == null)
            {
                return;
            }

            Vector3 worldPoint = Target.position + WorldOffset;
            if (IsWorldSpaceCanvas)
            {
                transform.position = worldPoint;
                return;
            }

            Camera camera = Camera.main;
            if (camera != null)
            {
                transform.position = camera.WorldToScreenPoint(worldPoint);
            }
        }
    }
}
