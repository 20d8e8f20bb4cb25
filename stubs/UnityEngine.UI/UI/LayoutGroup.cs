// Stand-in for UnityEngine.UI.LayoutGroup (Unity UI package): the base of the layout groups. Collects
// its active child rects, reports its total sizes as a layout element, and places children from the
// top-left corner of its rect inside the padding, aligned by childAlignment. A change marks the
// layout for a rebuild (LayoutRebuilder).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's LayoutGroup, this stub keeps no DrivenRectTransformTracker. The anchors,
    /// positions and sizes it writes on children are therefore not marked as driven by the group.
    /// </summary>
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        [SerializeField]
        protected RectOffset m_Padding = new RectOffset();

        [SerializeField]
        protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;

        private RectTransform m_Rect;
        private Vector2 m_TotalMinSize = Vector2.zero;
        private Vector2 m_TotalPreferredSize = Vector2.zero;
        private Vector2 m_TotalFlexibleSize = Vector2.zero;
        private readonly List<RectTransform> m_RectChildren = new List<RectTransform>();

        public RectOffset padding
        {
            get { return m_Padding; }
            set { SetProperty(ref m_Padding, value); }
        }

        public TextAnchor childAlignment
        {
            get { return m_ChildAlignment; }
            set { SetProperty(ref m_ChildAlignment, value); }
        }

        protected RectTransform rectTransform
        {
            get
            {
                if (m_Rect == null)
                {
                    m_Rect = GetComponent<RectTransform>();
                }

                return m_Rect;
            }
        }

        protected List<RectTransform> rectChildren
        {
            get { return m_RectChildren; }
        }

        #region ILayoutElement

        /// <summary>
        /// Collects the child rects that take part: RectTransforms active in the hierarchy.
        /// </summary>
        public virtual void CalculateLayoutInputHorizontal()
        {
            m_RectChildren.Clear();
            RectTransform self = rectTransform;
            for (int i = 0; i < self.childCount; i++)
            {
                // Unity also leaves out a child whose ILayoutIgnorer components (such as a
                // LayoutElement) all have ignoreLayout set; this stub keeps every active
                // RectTransform child.
                var rect = self.GetChild(i) as RectTransform;
                if (rect == null || !rect.gameObject.activeInHierarchy)
                {
                    continue;
                }

                m_RectChildren.Add(rect);
            }
        }

        public abstract void CalculateLayoutInputVertical();

        public virtual float minWidth
        {
            get { return GetTotalMinSize(0); }
        }

        public virtual float preferredWidth
        {
            get { return GetTotalPreferredSize(0); }
        }

        public virtual float flexibleWidth
        {
            get { return GetTotalFlexibleSize(0); }
        }

        public virtual float minHeight
        {
            get { return GetTotalMinSize(1); }
        }

        public virtual float preferredHeight
        {
            get { return GetTotalPreferredSize(1); }
        }

        public virtual float flexibleHeight
        {
            get { return GetTotalFlexibleSize(1); }
        }

        public virtual int layoutPriority
        {
            get { return 0; }
        }

        #endregion

        #region ILayoutController

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();

        #endregion

        #region Helpers for the groups

        protected float GetTotalMinSize(int axis)
        {
            return Get(m_TotalMinSize, axis);
        }

        protected float GetTotalPreferredSize(int axis)
        {
            return Get(m_TotalPreferredSize, axis);
        }

        protected float GetTotalFlexibleSize(int axis)
        {
            return Get(m_TotalFlexibleSize, axis);
        }

        /// <summary>
        /// Where the first child starts on the axis: the leading padding plus the share of the
        /// spare room that the alignment puts before the children.
        /// </summary>
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float requiredSpace = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
            float availableSpace = Get(rectTransform.rect.size, axis);
            float surplusSpace = availableSpace - requiredSpace;
            float alignmentOnAxis = GetAlignmentOnAxis(axis);
            return (axis == 0 ? padding.left : padding.top) + surplusSpace * alignmentOnAxis;
        }

        /// <summary>
        /// 0, 0.5 or 1: left / center / right on x, upper / middle / lower on y.
        /// </summary>
        protected float GetAlignmentOnAxis(int axis)
        {
            if (axis == 0)
            {
                return ((int)childAlignment % 3) * 0.5f;
            }

            return ((int)childAlignment / 3) * 0.5f;
        }

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            Set(ref m_TotalMinSize, axis, totalMin);
            Set(ref m_TotalPreferredSize, axis, totalPreferred);
            Set(ref m_TotalFlexibleSize, axis, totalFlexible);
        }

        /// <summary>
        /// Places the child at pos from the parent's top (y) or left (x) edge, keeping its size.
        /// </summary>
        protected void SetChildAlongAxisWithScale(RectTransform rect, int axis, float pos, float scaleFactor)
        {
            if (rect == null)
            {
                return;
            }

            rect.anchorMin = Vector2.up;
            rect.anchorMax = Vector2.up;
            float size = Get(rect.sizeDelta, axis);
            Vector2 anchoredPosition = rect.anchoredPosition;
            Set(ref anchoredPosition, axis, axis == 0
                ? pos + size * Get(rect.pivot, axis) * scaleFactor
                : -pos - size * (1f - Get(rect.pivot, axis)) * scaleFactor);
            rect.anchoredPosition = anchoredPosition;
        }

        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            SetChildAlongAxisWithScale(rect, axis, pos, size, 1f);
        }

        /// <summary>
        /// Places the child at pos from the parent's top (y) or left (x) edge and sets its size.
        /// </summary>
        protected void SetChildAlongAxisWithScale(RectTransform rect, int axis, float pos, float size, float scaleFactor)
        {
            if (rect == null)
            {
                return;
            }

            rect.anchorMin = Vector2.up;
            rect.anchorMax = Vector2.up;
            Vector2 sizeDelta = rect.sizeDelta;
            Set(ref sizeDelta, axis, size);
            rect.sizeDelta = sizeDelta;
            Vector2 anchoredPosition = rect.anchoredPosition;
            Set(ref anchoredPosition, axis, axis == 0
                ? pos + size * Get(rect.pivot, axis) * scaleFactor
                : -pos - size * (1f - Get(rect.pivot, axis)) * scaleFactor);
            rect.anchoredPosition = anchoredPosition;
        }

        protected static float Get(Vector2 v, int axis)
        {
            return axis == 0 ? v.x : v.y;
        }

        protected static float Get(Vector3 v, int axis)
        {
            return axis == 0 ? v.x : v.y;
        }

        protected static void Set(ref Vector2 v, int axis, float value)
        {
            if (axis == 0)
            {
                v.x = value;
            }
            else
            {
                v.y = value;
            }
        }

        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if ((currentValue == null && newValue == null) || (currentValue != null && currentValue.Equals(newValue)))
            {
                return;
            }

            currentValue = newValue;
            SetDirty();
        }

        #endregion

        #region Rebuild requests

        /// <summary>
        /// Unity's class also requests a rebuild when children are added, removed or reordered,
        /// when its rect changes size, and after animated property changes. Here, rebuilds are
        /// requested only on enable, on disable and through SetDirty.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        protected override void OnDisable()
        {
            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
            base.OnDisable();
        }

        protected void SetDirty()
        {
            // While a layout rebuild is in progress, Unity's SetDirty defers the mark to a
            // coroutine; this stub marks the layout at once whenever the group is active.
            if (!IsActive())
            {
                return;
            }

            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }

        #endregion
    }
}
