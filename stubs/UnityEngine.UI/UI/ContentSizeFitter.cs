// Stand-in for UnityEngine.UI.ContentSizeFitter (Unity UI package): during a layout rebuild sizes
// its own rect to the min or preferred size of its layout elements (for example a layout group or
// a text), per axis.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode
        {
            Unconstrained,
            MinSize
        }

        [SerializeField]
        protected FitMode m_HorizontalFit = FitMode.Unconstrained;

        [SerializeField]
        protected FitMode m_VerticalFit = FitMode.Unconstrained;

        private RectTransform m_Rect;

        public FitMode horizontalFit
        {
            get { return m_HorizontalFit; }
            set
            {
                if (m_HorizontalFit == value)
                {
                    return;
                }

                m_HorizontalFit = value;
                SetDirty();
            }
        }

        public FitMode verticalFit
        {
            get { return m_VerticalFit; }
            set
            {
                if (m_VerticalFit == value)
                {
                    return;
                }

                m_VerticalFit = value;
                SetDirty();
            }
        }

        private RectTransform rectTransform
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

        public virtual void SetLayoutHorizontal()
        {
            HandleSelfFittingAlongAxis(0);
        }

        public virtual void SetLayoutVertical()
        {
            HandleSelfFittingAlongAxis(1);
        }

        /// <summary>
        /// Sets the size along the axis keeping the anchors: sizeDelta is the size minus the part
        /// the anchors already span of the parent.
        /// </summary>
        private void HandleSelfFittingAlongAxis(int axis)
        {
            FitMode fitting = axis == 0 ? horizontalFit : verticalFit;
            if (fitting == FitMode.Unconstrained)
            {
                return;
            }

            float size = fitting == FitMode.MinSize
                ? LayoutUtility.GetMinSize(rectTransform, axis)
                : LayoutUtility.GetPreferredSize(rectTransform, axis);

            RectTransform rect = rectTransform;
            var parent = rect.parent as RectTransform;
            Vector2 parentSize = parent != null ? parent.rect.size : Vector2.zero;
            Vector2 sizeDelta = rect.sizeDelta;
            if (axis == 0)
            {
                sizeDelta.x = size - parentSize.x * (rect.anchorMax.x - rect.anchorMin.x);
            }
            else
            {
                sizeDelta.y = size - parentSize.y * (rect.anchorMax.y - rect.anchorMin.y);
            }

            rect.sizeDelta = sizeDelta;
        }

        protected void SetDirty()
        {
            if (!IsActive())
            {
                return;
            }

            LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }
    }
}
