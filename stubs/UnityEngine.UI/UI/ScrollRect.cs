// Stand-in for UnityEngine.UI.ScrollRect (Unity UI package): moves its content rect inside the
// viewport. The normalized positions are computed from the content's bounds in viewport space; each
// LateUpdate pushes content that left the view back over it (Elastic clamps like Clamped: the spring
// is not modelled). Pointer dragging and scroll-wheel events are not modelled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    public class ScrollRect : UIBehaviour
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic
        }

        [SerializeField]
        private RectTransform m_Content;

        [SerializeField]
        private bool m_Horizontal = true;

        [SerializeField]
        private bool m_Vertical = true;

        [SerializeField]
        private MovementType m_MovementType = MovementType.Elastic;

        [SerializeField]
        private RectTransform m_Viewport;

        private Vector2 m_ViewMin;
        private Vector2 m_ViewMax;
        private Vector2 m_ContentMin;
        private Vector2 m_ContentMax;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        /// <summary>
        /// The viewport, or this object's rect when no viewport is set.
        /// </summary>
        protected RectTransform viewRect
        {
            get { return m_Viewport != null ? m_Viewport : GetComponent<RectTransform>(); }
        }

        #region Bounds

        /// <summary>
        /// The view rect and the content's corners in the view's local space. Content smaller than
        /// the view counts as view-sized, placed by the content pivot.
        /// </summary>
        protected void UpdateBounds()
        {
            RectTransform view = viewRect;
            if (view == null)
            {
                return;
            }

            Rect viewRectLocal = view.rect;
            m_ViewMin = viewRectLocal.min;
            m_ViewMax = viewRectLocal.max;
            if (m_Content == null)
            {
                m_ContentMin = Vector2.zero;
                m_ContentMax = Vector2.zero;
                return;
            }

            var corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            Vector2 min = new Vector2(float.MaxValue, float.MaxValue);
            Vector2 max = new Vector2(float.MinValue, float.MinValue);
            for (int i = 0; i < 4; i++)
            {
                Vector3 p = view.InverseTransformPoint(corners[i]);
                min = Vector2.Min(min, new Vector2(p.x, p.y));
                max = Vector2.Max(max, new Vector2(p.x, p.y));
            }

            Vector2 size = max - min;
            Vector2 center = (min + max) * 0.5f;
            Vector2 viewSize = m_ViewMax - m_ViewMin;
            Vector2 pivot = m_Content.pivot;
            if (viewSize.x - size.x > 0f)
            {
                center.x -= (viewSize.x - size.x) * (pivot.x - 0.5f);
                size.x = viewSize.x;
            }

            if (viewSize.y - size.y > 0f)
            {
                center.y -= (viewSize.y - size.y) * (pivot.y - 0.5f);
                size.y = viewSize.y;
            }

            m_ContentMin = center - size * 0.5f;
            m_ContentMax = center + size * 0.5f;
        }

        /// <summary>
        /// How far the content, moved by delta, must be pushed back to stay over the view.
        /// </summary>
        private Vector2 CalculateOffset(Vector2 delta)
        {
            Vector2 offset = Vector2.zero;
            if (m_MovementType == MovementType.Unrestricted)
            {
                return offset;
            }

            Vector2 min = m_ContentMin;
            Vector2 max = m_ContentMax;
            if (m_Horizontal)
            {
                min.x += delta.x;
                max.x += delta.x;
                float maxOffset = m_ViewMax.x - max.x;
                float minOffset = m_ViewMin.x - min.x;
                if (minOffset < -0.001f)
                {
                    offset.x = minOffset;
                }
                else if (maxOffset > 0.001f)
                {
                    offset.x = maxOffset;
                }
            }

            if (m_Vertical)
            {
                min.y += delta.y;
                max.y += delta.y;
                float maxOffset = m_ViewMax.y - max.y;
                float minOffset = m_ViewMin.y - min.y;
                if (maxOffset > 0.001f)
                {
                    offset.y = maxOffset;
                }
                else if (minOffset < -0.001f)
                {
                    offset.y = minOffset;
                }
            }

            return offset;
        }

        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            if (!m_Horizontal)
            {
                position.x = m_Content.anchoredPosition.x;
            }

            if (!m_Vertical)
            {
                position.y = m_Content.anchoredPosition.y;
            }

            if (position != m_Content.anchoredPosition)
            {
                m_Content.anchoredPosition = position;
                UpdateBounds();
            }
        }

        #endregion

        #region Frame update

        protected virtual void LateUpdate()
        {
            if (m_Content == null)
            {
                return;
            }

            UpdateBounds();
            Vector2 offset = CalculateOffset(Vector2.zero);
            if (offset != Vector2.zero)
            {
                SetContentAnchoredPosition(m_Content.anchoredPosition + offset);
            }
        }

        #endregion
    }
}
