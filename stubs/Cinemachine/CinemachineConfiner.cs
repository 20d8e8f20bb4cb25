// Stand-in for Cinemachine.CinemachineConfiner (Cinemachine package): keeps the camera inside a 2D bounding
// shape (Confine2D with the screen edges confined). After the Body stage the position is clamped into the
// shape's bounds (an axis-aligned box, as the stand-in's colliders are) so that the whole orthographic view
// (OrthographicSize high, times the aspect wide) is kept inside, centred where the bounds are smaller than
// the view. The bounds are read once and kept until InvalidatePathCache.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineConfiner : CinemachineExtension
    {
        public Collider2D m_BoundingShape2D;

        private bool _hasCachedBounds;
        private Collider2D _cachedShape;
        private Vector2 _cachedMin;
        private Vector2 _cachedMax;

        /// <summary>Call after the bounding shape changed so its bounds are read again.</summary>
        public void InvalidatePathCache()
        {
            _hasCachedBounds = false;
        }

        protected override void PostPipelineStageCallback(CinemachineVirtualCameraBase vcam, CinemachineCore.Stage stage, ref CameraState state, float deltaTime)
        {
            if (stage != CinemachineCore.Stage.Body || m_BoundingShape2D == null)
            {
                return;
            }

            if (!_hasCachedBounds || _cachedShape != m_BoundingShape2D)
            {
                Bounds bounds = m_BoundingShape2D.bounds;
                _cachedMin = new Vector2(bounds.min.x, bounds.min.y);
                _cachedMax = new Vector2(bounds.max.x, bounds.max.y);
                _cachedShape = m_BoundingShape2D;
                _hasCachedBounds = true;
            }

            float halfHeight = state.Lens.OrthographicSize;
            float halfWidth = halfHeight * state.Lens.Aspect;
            Vector3 position = state.FinalPosition;
            float x = Clamp(position.x, _cachedMin.x + halfWidth, _cachedMax.x - halfWidth);
            float y = Clamp(position.y, _cachedMin.y + halfHeight, _cachedMax.y - halfHeight);
            state.PositionCorrection += new Vector3(x - position.x, y - position.y, 0f);
        }

        private static float Clamp(float value, float min, float max)
        {
            if (min > max)
            {
                return (min + max) * 0.5f;
            }
            return value < min ? min : (value > max ? max : value);
        }
    }
}
