/*
 * Holds the rect transforms of a first-lines block and its two lines, looked up by path. It can
 * resize the block's height to fit one line or both lines while keeping its width. It also has a
 * helper that clamps a position into a fixed screen area.
 */
using UnityEngine;
using BeldeRen;
using ObmeRix.Data;


namespace ObmeRix.UserInterface
{
    public class UISkillDetailsController : XBehaviour
    {
        public RectTransform FirstLines;

        public RectTransform FirstLine1;

        public RectTransform FirstLine2;

        public override void AutoGetComponents()
        {
            this.FirstLines = this.FindComponent<RectTransform>("Rect/#First Lines");
            this.FirstLine1 = this.FindComponent<RectTransform>("Rect/#First Lines/Line_1");
            this.FirstLine2 = this.FindComponent<RectTransform>("Rect/#First Lines/Line_2");
        }

        public void LargeSizeFirstLine()
        {
            float height = 0f;
            // Sums both line heights, for example 30 + 30 gives a block 60 tall.
            height += FirstLine1.sizeDelta.y;
            height += FirstLine2.sizeDelta.y;

            this.FirstLines.sizeDelta = new Vector2(FirstLines.sizeDelta.x, height);
        }

        public void DefaultSizeFirstLine()
        {
            // Shrinks the block to Line_1's height alone.
            this.FirstLines.sizeDelta = new Vector2(FirstLines.sizeDelta.x, FirstLine1.sizeDelta.y);
        }

        /// <summary>
        /// Pulls x back to at most 1660 and clamps y into 215..923, leaving z alone; for example,
        /// (1700, 200) becomes (1660, 215).
        /// </summary>
        private Vector3 FixedOverPosition(Vector3 value)
        {
            Vector3 v = value;
            if (value.x > 1660f)
            {
                v -= new Vector3(value.x - 1660f, 0.0f);
            }
            if (value.y < 215f)
            {
                v += new Vector3(0.0f, 215f - value.y);
            }
            else if (value.y > 923f)
            {
                v -= new Vector3(0.0f, value.y - 923f);
            }
            return v;
        }
    }
}
