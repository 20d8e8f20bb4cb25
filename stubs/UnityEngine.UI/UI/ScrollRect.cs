// Stand-in for UnityEngine.UI.ScrollRect (Unity UI package): moves its content rect inside the
// viewport. The normalized positions are computed from the content's bounds in viewport space;
// linked scrollbars drive and follow the position; scroll-wheel events move the content by
// scrollSensitivity; velocity decays with inertia in LateUpdate. Pointer dragging of the content
// and the elastic spring are not modelled (Elastic clamps like Clamped).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    public class ScrollRect : UIBehaviour, IScrollHandler
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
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
        private bool m_Inertia = true;

        [SerializeField]
        private float m_DecelerationRate = 0.135f;

        [SerializeField]
        private float m_ScrollSensitivity = 1f;

        [SerializeField]
        private RectTransform m_Viewport;

        [SerializeField]
        private Scrollbar m_HorizontalScrollbar;

        [SerializeField]
        private Scrollbar m_VerticalScrollbar;

        [SerializeField]
        private ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();

        private Vector2 m_Velocity;
        private Vector2 m_ViewMin;
        private Vector2 m_ViewMax;
        private Vector2 m_ContentMin;
        private Vector2 m_ContentMax;
        private Vector2 m_PrevPosition;
        private Vector2 m_PrevContentMin;
        private Vector2 m_PrevContentMax;
        private Vector2 m_PrevViewMin;
        private Vector2 m_PrevViewMax;

        public RectTransform content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        public bool horizontal
        {
            get { return m_Horizontal; }
            set { m_Horizontal = value; }
        }

        public bool vertical
        {
            get { return m_Vertical; }
            set { m_Vertical = value; }
        }

        public MovementType movementType
        {
            get { return m_MovementType; }
            set { m_MovementType = value; }
        }

        public bool inertia
        {
            get { return m_Inertia; }
            set { m_Inertia = value; }
        }

        public float decelerationRate
        {
            get { return m_DecelerationRate; }
            set { m_DecelerationRate = value; }
        }

        public float scrollSensitivity
        {
            get { return m_ScrollSensitivity; }
            set { m_ScrollSensitivity = value; }
        }

        public RectTransform viewport
        {
            get { return m_Viewport; }
            set { m_Viewport = value; }
        }

        /// <summary>
        /// Linked both ways: moving the scrollbar moves the content.
        /// </summary>
        public Scrollbar horizontalScrollbar
        {
            get { return m_HorizontalScrollbar; }
            set
            {
                if (m_HorizontalScrollbar != null)
                {
                    m_HorizontalScrollbar.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
                }

                m_HorizontalScrollbar = value;
                if (m_Horizontal && m_HorizontalScrollbar != null)
                {
                    m_HorizontalScrollbar.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
                }
            }
        }

        public Scrollbar verticalScrollbar
        {
            get { return m_VerticalScrollbar; }
            set
            {
                if (m_VerticalScrollbar != null)
                {
                    m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
                }

                m_VerticalScrollbar = value;
                if (m_Vertical && m_VerticalScrollbar != null)
                {
                    m_VerticalScrollbar.onValueChanged.AddListener(SetVerticalNormalizedPosition);
                }
            }
        }

        public ScrollRectEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        /// <summary>
        /// The viewport, or this object's rect when no viewport is set.
        /// </summary>
        protected RectTransform viewRect
        {
            get { return m_Viewport != null ? m_Viewport : GetComponent<RectTransform>(); }
        }

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        public void StopMovement()
        {
            m_Velocity = Vector2.zero;
        }

        // --- [ Normalized position ] ---

        public Vector2 normalizedPosition
        {
            get { return new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition); }
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        /// <summary>
        /// 0 = content at its left edge, 1 = at its right edge.
        /// </summary>
        public float horizontalNormalizedPosition
        {
            get { return GetNormalizedPosition(0); }
            set { SetNormalizedPosition(value, 0); }
        }

        /// <summary>
        /// 0 = content at its bottom edge, 1 = at its top edge.
        /// </summary>
        public float verticalNormalizedPosition
        {
            get { return GetNormalizedPosition(1); }
            set { SetNormalizedPosition(value, 1); }
        }

        private void SetHorizontalNormalizedPosition(float value)
        {
            SetNormalizedPosition(value, 0);
        }

        private void SetVerticalNormalizedPosition(float value)
        {
            SetNormalizedPosition(value, 1);
        }

        private float GetNormalizedPosition(int axis)
        {
            UpdateBounds();
            float contentSize = Axis(m_ContentMax, axis) - Axis(m_ContentMin, axis);
            float viewSize = Axis(m_ViewMax, axis) - Axis(m_ViewMin, axis);
            if (contentSize <= viewSize || Mathf.Approximately(contentSize, viewSize))
            {
                return Axis(m_ViewMin, axis) > Axis(m_ContentMin, axis) ? 1f : 0f;
            }

            return (Axis(m_ViewMin, axis) - Axis(m_ContentMin, axis)) / (contentSize - viewSize);
        }

        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null)
            {
                return;
            }

            UpdateBounds();
            float hiddenLength = (Axis(m_ContentMax, axis) - Axis(m_ContentMin, axis)) - (Axis(m_ViewMax, axis) - Axis(m_ViewMin, axis));
            float contentBoundsMinPosition = Axis(m_ViewMin, axis) - value * hiddenLength;
            Vector3 localPosition = m_Content.localPosition;
            float current = axis == 0 ? localPosition.x : localPosition.y;
            float newLocalPosition = current + contentBoundsMinPosition - Axis(m_ContentMin, axis);
            if (Mathf.Abs(current - newLocalPosition) > 0.01f)
            {
                if (axis == 0)
                {
                    localPosition.x = newLocalPosition;
                    m_Velocity.x = 0f;
                }
                else
                {
                    localPosition.y = newLocalPosition;
                    m_Velocity.y = 0f;
                }

                m_Content.localPosition = localPosition;
                UpdateBounds();
            }
        }

        private static float Axis(Vector2 v, int axis)
        {
            return axis == 0 ? v.x : v.y;
        }

        // --- [ Bounds ] ---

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

        // --- [ Events and frame update ] ---

        protected override void OnEnable()
        {
            base.OnEnable();
            if (m_Horizontal && m_HorizontalScrollbar != null)
            {
                m_HorizontalScrollbar.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
            }

            if (m_Vertical && m_VerticalScrollbar != null)
            {
                m_VerticalScrollbar.onValueChanged.AddListener(SetVerticalNormalizedPosition);
            }
        }

        protected override void OnDisable()
        {
            if (m_HorizontalScrollbar != null)
            {
                m_HorizontalScrollbar.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
            }

            if (m_VerticalScrollbar != null)
            {
                m_VerticalScrollbar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
            }

            m_Velocity = Vector2.zero;
            base.OnDisable();
        }

        /// <summary>
        /// Wheel scrolling: the wheel's y (down positive) moves the content up; a single-axis
        /// scroll rect takes the larger wheel axis.
        /// </summary>
        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive() || m_Content == null)
            {
                return;
            }

            UpdateBounds();
            Vector2 delta = data.scrollDelta;
            delta.y *= -1f;
            if (m_Vertical && !m_Horizontal)
            {
                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                {
                    delta.y = delta.x;
                }

                delta.x = 0f;
            }

            if (m_Horizontal && !m_Vertical)
            {
                if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
                {
                    delta.x = delta.y;
                }

                delta.y = 0f;
            }

            Vector2 position = m_Content.anchoredPosition;
            position += delta * m_ScrollSensitivity;
            if (m_MovementType != MovementType.Unrestricted)
            {
                position += CalculateOffset(position - m_Content.anchoredPosition);
            }

            SetContentAnchoredPosition(position);
            UpdateBounds();
        }

        protected virtual void LateUpdate()
        {
            if (m_Content == null)
            {
                return;
            }

            UpdateBounds();
            float deltaTime = Time.unscaledDeltaTime;
            Vector2 offset = CalculateOffset(Vector2.zero);
            if (offset != Vector2.zero || m_Velocity != Vector2.zero)
            {
                Vector2 position = m_Content.anchoredPosition;
                if (m_Inertia)
                {
                    m_Velocity *= Mathf.Pow(m_DecelerationRate, deltaTime);
                    if (Mathf.Abs(m_Velocity.x) < 1f)
                    {
                        m_Velocity.x = 0f;
                    }

                    if (Mathf.Abs(m_Velocity.y) < 1f)
                    {
                        m_Velocity.y = 0f;
                    }

                    position += m_Velocity * deltaTime;
                }
                else
                {
                    m_Velocity = Vector2.zero;
                }

                if (m_MovementType != MovementType.Unrestricted)
                {
                    position += CalculateOffset(position - m_Content.anchoredPosition);
                }

                SetContentAnchoredPosition(position);
            }

            if (m_ViewMin != m_PrevViewMin || m_ViewMax != m_PrevViewMax ||
                m_ContentMin != m_PrevContentMin || m_ContentMax != m_PrevContentMax ||
                m_Content.anchoredPosition != m_PrevPosition)
            {
                UpdateScrollbars();
                m_OnValueChanged.Invoke(normalizedPosition);
                m_PrevPosition = m_Content.anchoredPosition;
                m_PrevViewMin = m_ViewMin;
                m_PrevViewMax = m_ViewMax;
                m_PrevContentMin = m_ContentMin;
                m_PrevContentMax = m_ContentMax;
            }
        }

        /// <summary>
        /// Scrollbar size is the visible share of the content, value the normalized position;
        /// set without notifying so the scrollbars do not move the content back.
        /// </summary>
        private void UpdateScrollbars()
        {
            if (m_HorizontalScrollbar != null)
            {
                float contentWidth = m_ContentMax.x - m_ContentMin.x;
                m_HorizontalScrollbar.size = contentWidth > 0f ? Mathf.Clamp01((m_ViewMax.x - m_ViewMin.x) / contentWidth) : 1f;
                m_HorizontalScrollbar.SetValueWithoutNotify(horizontalNormalizedPosition);
            }

            if (m_VerticalScrollbar != null)
            {
                float contentHeight = m_ContentMax.y - m_ContentMin.y;
                m_VerticalScrollbar.size = contentHeight > 0f ? Mathf.Clamp01((m_ViewMax.y - m_ViewMin.y) / contentHeight) : 1f;
                m_VerticalScrollbar.SetValueWithoutNotify(verticalNormalizedPosition);
            }
        }
    }
}
