// Stand-in for UnityEngine.UI.GridLayoutGroup (Unity UI package): children as fixed-size cells in
// rows and columns (the flexible constraint: the column count comes from the rect's width), filled
// row by row from the upper left.
namespace UnityEngine.UI
{
    /// <summary>
    /// Unlike Unity's GridLayoutGroup, which has public cellSize, spacing, startCorner, startAxis,
    /// constraint and constraintCount, this stub keeps only the two serialized fields. It always
    /// uses the flexible constraint and fills row by row from the upper left.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
        [SerializeField]
        protected Vector2 m_CellSize = new Vector2(100f, 100f);

        [SerializeField]
        protected Vector2 m_Spacing = Vector2.zero;

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();

            int minColumns = 1;
            int preferredColumns = Mathf.CeilToInt(Mathf.Sqrt(rectChildren.Count));
            SetLayoutInputForAxis(
                padding.horizontal + (m_CellSize.x + m_Spacing.x) * minColumns - m_Spacing.x,
                padding.horizontal + (m_CellSize.x + m_Spacing.x) * preferredColumns - m_Spacing.x,
                -1, 0);
        }

        public override void CalculateLayoutInputVertical()
        {
            float width = rectTransform.rect.width;
            int cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
            int minRows = Mathf.CeilToInt(rectChildren.Count / (float)cellCountX);
            float minSpace = padding.vertical + (m_CellSize.y + m_Spacing.y) * minRows - m_Spacing.y;
            SetLayoutInputForAxis(minSpace, minSpace, -1, 1);
        }

        public override void SetLayoutHorizontal()
        {
            SetCellsAlongAxis(0);
        }

        public override void SetLayoutVertical()
        {
            SetCellsAlongAxis(1);
        }

        /// <summary>
        /// The horizontal pass only sizes the cells; the vertical pass places them, as the column
        /// count needs the final width.
        /// </summary>
        private void SetCellsAlongAxis(int axis)
        {
            int count = rectChildren.Count;
            if (axis == 0)
            {
                for (int i = 0; i < count; i++)
                {
                    RectTransform rect = rectChildren[i];
                    rect.anchorMin = Vector2.up;
                    rect.anchorMax = Vector2.up;
                    rect.sizeDelta = m_CellSize;
                }

                return;
            }

            if (count == 0)
            {
                return;
            }

            float width = rectTransform.rect.size.x;
            float height = rectTransform.rect.size.y;

            // Unity's class takes an unlimited column or row count when the cell size plus spacing
            // on that axis is zero or less; this stub always divides.
            int cellCountX = Mathf.Max(1, Mathf.FloorToInt((width - padding.horizontal + m_Spacing.x + 0.001f) / (m_CellSize.x + m_Spacing.x)));
            int cellCountY = Mathf.Max(1, Mathf.FloorToInt((height - padding.vertical + m_Spacing.y + 0.001f) / (m_CellSize.y + m_Spacing.y)));

            int actualCellCountX = Mathf.Clamp(cellCountX, 1, count);
            int actualCellCountY = Mathf.Clamp(cellCountY, 1, Mathf.CeilToInt(count / (float)cellCountX));

            var requiredSpace = new Vector2(
                actualCellCountX * m_CellSize.x + (actualCellCountX - 1) * m_Spacing.x,
                actualCellCountY * m_CellSize.y + (actualCellCountY - 1) * m_Spacing.y);
            var startOffset = new Vector2(
                GetStartOffset(0, requiredSpace.x),
                GetStartOffset(1, requiredSpace.y));

            for (int i = 0; i < count; i++)
            {
                int positionX = i % cellCountX;
                int positionY = i / cellCountX;
                SetChildAlongAxis(rectChildren[i], 0, startOffset.x + (m_CellSize.x + m_Spacing.x) * positionX, m_CellSize.x);
                SetChildAlongAxis(rectChildren[i], 1, startOffset.y + (m_CellSize.y + m_Spacing.y) * positionY, m_CellSize.y);
            }
        }
    }
}
