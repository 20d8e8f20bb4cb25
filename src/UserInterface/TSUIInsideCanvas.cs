/*
 * Each FixedUpdate, clamps the vertical anchored position between a bottom and a top limit. A
 * value below 0 becomes 0. The top limit is 1080 minus the rect height for a screen-space canvas,
 * or 0.5 for a world-space canvas.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class TSUIInsideCanvas : XBehaviour
    {
        public bool IsWorldSpaceCanvas;
        public RectTransform Rect;

        public void FixedUpdate()
        {
            RepositionPositionInsideCanvas();
        }

        protected void RepositionPositionInsideCanvas()
        {
            // Uses the assigned Rect when there is one, otherwise this object's own rectTransform.
            RectTransform rect = Rect != null ? Rect : rectTransform;
            if (rect.anchoredPosition3D.y < 0)
            {
                anchoredPosition3D = TSVectorEx.ApplyY(rect.anchoredPosition3D, 0);
                return;
            }

            if (IsWorldSpaceCanvas == false)
            {
                float limitY = 0;
                if (Rect != null)
                {
                    // Example: a height of 200 gives a limitY of 880, so a y of 900 is set to 880.
                    limitY = 1080f - Rect.sizeDelta.y;
                }
                else
                {
                    limitY = 1080f - rectTransform.sizeDelta.y;
                }

                if (rect.anchoredPosition3D.y > limitY)
                {
                    anchoredPosition3D = TSVectorEx.ApplyY(rect.anchoredPosition3D, limitY);
                    return;
                }
            }
            else
            {
                float limitY = 0.5f;
                if (rect.anchoredPosition3D.y > limitY)
                {
                    anchoredPosition3D = TSVectorEx.ApplyY(rect.anchoredPosition3D, limitY);
                    return;
                }
            }
        }
    }
}
