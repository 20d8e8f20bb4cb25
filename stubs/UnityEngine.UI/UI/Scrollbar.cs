// Stand-in for UnityEngine.UI.Scrollbar (Unity UI package): a 0..1 value (optionally stepped) and a
// handle size; value changes notify onValueChanged and move the handle rect's anchors along the
// scrollbar's direction. Dragging the handle is not modelled.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Scrollbar : Selectable
    {
        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom
        }

        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        [SerializeField]
        private RectTransform m_HandleRect;

        [SerializeField]
        private Direction m_Direction = Direction.LeftToRight;

        [SerializeField]
        private float m_Value;

        [SerializeField]
        private float m_Size = 0.2f;

        [SerializeField]
        private int m_NumberOfSteps;

        [SerializeField]
        private ScrollEvent m_OnValueChanged = new ScrollEvent();

        public RectTransform handleRect
        {
            get { return m_HandleRect; }
            set
            {
                if (m_HandleRect == value)
                {
                    return;
                }

                m_HandleRect = value;
                UpdateVisuals();
            }
        }

        public Direction direction
        {
            get { return m_Direction; }
            set
            {
                if (m_Direction == value)
                {
                    return;
                }

                m_Direction = value;
                UpdateVisuals();
            }
        }

        /// <summary>
        /// 0..1; with numberOfSteps above 1 it reads back rounded to the nearest step.
        /// </summary>
        public float value
        {
            get
            {
                float val = m_Value;
                if (m_NumberOfSteps > 1)
                {
                    val = Mathf.Round(val * (m_NumberOfSteps - 1)) / (m_NumberOfSteps - 1);
                }

                return val;
            }
            set { Set(value, true); }
        }

        public void SetValueWithoutNotify(float input)
        {
            Set(input, false);
        }

        /// <summary>
        /// The handle's share of the bar, 0..1.
        /// </summary>
        public float size
        {
            get { return m_Size; }
            set
            {
                float clamped = Mathf.Clamp01(value);
                if (m_Size == clamped)
                {
                    return;
                }

                m_Size = clamped;
                UpdateVisuals();
            }
        }

        /// <summary>
        /// 0 for a continuous value, else 2..11 positions.
        /// </summary>
        public int numberOfSteps
        {
            get { return m_NumberOfSteps; }
            set
            {
                int clamped = Mathf.Clamp(value, 0, 11);
                if (m_NumberOfSteps == clamped)
                {
                    return;
                }

                m_NumberOfSteps = clamped;
                Set(m_Value, true);
                UpdateVisuals();
            }
        }

        public ScrollEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        private bool reverseValue
        {
            get { return m_Direction == Direction.RightToLeft || m_Direction == Direction.TopToBottom; }
        }

        private bool isVertical
        {
            get { return m_Direction == Direction.BottomToTop || m_Direction == Direction.TopToBottom; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Set(m_Value, false);
            UpdateVisuals();
        }

        private void Set(float input, bool sendCallback)
        {
            float currentValue = value;
            m_Value = Mathf.Clamp01(input);
            if (currentValue == value)
            {
                return;
            }

            UpdateVisuals();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(value);
            }
        }

        /// <summary>
        /// The handle spans [movement, movement + size] of the bar along its axis, where movement is
        /// value * (1 - size) (mirrored for the reversed directions).
        /// </summary>
        private void UpdateVisuals()
        {
            if (m_HandleRect == null)
            {
                return;
            }

            Vector2 anchorMin = Vector2.zero;
            Vector2 anchorMax = Vector2.one;
            float movement = Mathf.Clamp01(value) * (1f - size);
            float start = reverseValue ? 1f - movement - size : movement;
            float end = reverseValue ? 1f - movement : movement + size;
            if (isVertical)
            {
                anchorMin.y = start;
                anchorMax.y = end;
            }
            else
            {
                anchorMin.x = start;
                anchorMax.x = end;
            }

            m_HandleRect.anchorMin = anchorMin;
            m_HandleRect.anchorMax = anchorMax;
        }
    }
}
