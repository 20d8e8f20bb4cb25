// Stand-in for UnityEngine.UI.HorizontalOrVerticalLayoutGroup (Unity UI package): lays children out
// in a row or column with spacing; optionally controls their sizes (from their layout elements)
// and expands them into the spare room.

namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's class, which also exposes childForceExpandWidth/Height,
    /// childControlWidth/Height, childScaleWidth/Height and reverseArrangement as public
    /// properties, only spacing is public in this stub. The other flags keep the values their
    /// fields start with unless a subclass changes them.
    /// </summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField]
        protected float m_Spacing;

        [SerializeField]
        protected bool m_ChildForceExpandWidth = true;

        [SerializeField]
        protected bool m_ChildForceExpandHeight = true;

        [SerializeField]
        protected bool m_ChildControlWidth = true;

        [SerializeField]
        protected bool m_ChildControlHeight = true;

        [SerializeField]
        protected bool m_ChildScaleWidth;

        [SerializeField]
        protected bool m_ChildScaleHeight;

        [SerializeField]
        protected bool m_ReverseArrangement;

        public float spacing
        {
            get { return m_Spacing; }
            set { SetProperty(ref m_Spacing, value); }
        }

        /// <summary>
        /// Totals on one axis: summed with spacing along the layout direction, the largest child
        /// across it; padding included.
        /// </summary>
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float combinedPadding = axis == 0 ? padding.horizontal : padding.vertical;
            bool controlSize = axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
            bool useScale = axis == 0 ? m_ChildScaleWidth : m_ChildScaleHeight;
            bool childForceExpandSize = axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight;

            float totalMin = combinedPadding;
            float totalPreferred = combinedPadding;
            float totalFlexible = 0f;

            bool alongOtherAxis = isVertical ^ (axis == 1);
            for (int i = 0; i < rectChildren.Count; i++)
            {
                RectTransform child = rectChildren[i];
                float min;
                float preferred;
                float flexible;
                GetChildSizes(child, axis, controlSize, childForceExpandSize, out min, out preferred, out flexible);

                if (useScale)
                {
                    float scaleFactor = Get(child.localScale, axis);
                    min *= scaleFactor;
                    preferred *= scaleFactor;
                    flexible *= scaleFactor;
                }

                if (alongOtherAxis)
                {
                    totalMin = Mathf.Max(min + combinedPadding, totalMin);
                    totalPreferred = Mathf.Max(preferred + combinedPadding, totalPreferred);
                    totalFlexible = Mathf.Max(flexible, totalFlexible);
                }
                else
                {
                    totalMin += min + spacing;
                    totalPreferred += preferred + spacing;
                    totalFlexible += flexible;
                }
            }

            if (!alongOtherAxis && rectChildren.Count > 0)
            {
                totalMin -= spacing;
                totalPreferred -= spacing;
            }

            totalPreferred = Mathf.Max(totalMin, totalPreferred);
            SetLayoutInputForAxis(totalMin, totalPreferred, totalFlexible, axis);
        }

        /// <summary>
        /// Places (and, with child control, sizes) the children on one axis. Along the layout
        /// direction the spare room goes to flexible children, else to the alignment; across it
        /// each child fills or is aligned in the inner size.
        /// </summary>
        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float size = Get(rectTransform.rect.size, axis);
            bool controlSize = axis == 0 ? m_ChildControlWidth : m_ChildControlHeight;
            bool useScale = axis == 0 ? m_ChildScaleWidth : m_ChildScaleHeight;
            bool childForceExpandSize = axis == 0 ? m_ChildForceExpandWidth : m_ChildForceExpandHeight;
            float alignmentOnAxis = GetAlignmentOnAxis(axis);

            bool alongOtherAxis = isVertical ^ (axis == 1);
            int count = rectChildren.Count;
            if (alongOtherAxis)
            {
                float innerSize = size - (axis == 0 ? padding.horizontal : padding.vertical);
                for (int n = 0; n < count; n++)
                {
                    RectTransform child = rectChildren[m_ReverseArrangement ? count - 1 - n : n];
                    float min;
                    float preferred;
                    float flexible;
                    GetChildSizes(child, axis, controlSize, childForceExpandSize, out min, out preferred, out flexible);
                    float scaleFactor = useScale ? Get(child.localScale, axis) : 1f;

                    float requiredSpace = Mathf.Clamp(innerSize, min, flexible > 0f ? size : preferred);
                    float startOffset = GetStartOffset(axis, requiredSpace * scaleFactor);
                    if (controlSize)
                    {
                        SetChildAlongAxisWithScale(child, axis, startOffset, requiredSpace, scaleFactor);
                    }
                    else
                    {
                        float offsetInCell = (requiredSpace - Get(child.sizeDelta, axis)) * alignmentOnAxis;
                        SetChildAlongAxisWithScale(child, axis, startOffset + offsetInCell, scaleFactor);
                    }
                }
            }
            else
            {
                float pos = axis == 0 ? padding.left : padding.top;
                float itemFlexibleMultiplier = 0f;
                float surplusSpace = size - GetTotalPreferredSize(axis);
                if (surplusSpace > 0f)
                {
                    if (GetTotalFlexibleSize(axis) == 0f)
                    {
                        pos = GetStartOffset(axis, GetTotalPreferredSize(axis) - (axis == 0 ? padding.horizontal : padding.vertical));
                    }
                    else if (GetTotalFlexibleSize(axis) > 0f)
                    {
                        itemFlexibleMultiplier = surplusSpace / GetTotalFlexibleSize(axis);
                    }
                }

                float minMaxLerp = 0f;
                if (GetTotalMinSize(axis) != GetTotalPreferredSize(axis))
                {
                    minMaxLerp = Mathf.Clamp01((size - GetTotalMinSize(axis)) / (GetTotalPreferredSize(axis) - GetTotalMinSize(axis)));
                }

                for (int n = 0; n < count; n++)
                {
                    RectTransform child = rectChildren[m_ReverseArrangement ? count - 1 - n : n];
                    float min;
                    float preferred;
                    float flexible;
                    GetChildSizes(child, axis, controlSize, childForceExpandSize, out min, out preferred, out flexible);
                    float scaleFactor = useScale ? Get(child.localScale, axis) : 1f;

                    float childSize = Mathf.Lerp(min, preferred, minMaxLerp);
                    childSize += flexible * itemFlexibleMultiplier;
                    if (controlSize)
                    {
                        SetChildAlongAxisWithScale(child, axis, pos, childSize, scaleFactor);
                    }
                    else
                    {
                        float offsetInCell = (childSize - Get(child.sizeDelta, axis)) * alignmentOnAxis;
                        SetChildAlongAxisWithScale(child, axis, pos + offsetInCell, scaleFactor);
                    }

                    pos += childSize * scaleFactor + spacing;
                }
            }
        }

        /// <summary>
        /// Without child control a child's size is its own sizeDelta; force-expand makes it at
        /// least 1 flexible.
        /// </summary>
        private void GetChildSizes(RectTransform child, int axis, bool controlSize, bool childForceExpand, out float min, out float preferred, out float flexible)
        {
            if (!controlSize)
            {
                min = Get(child.sizeDelta, axis);
                preferred = min;
                flexible = 0f;
            }
            else
            {
                min = LayoutUtility.GetMinSize(child, axis);
                preferred = LayoutUtility.GetPreferredSize(child, axis);
                flexible = LayoutUtility.GetFlexibleSize(child, axis);
            }

            if (childForceExpand)
            {
                flexible = Mathf.Max(flexible, 1f);
            }
        }
    }
}
