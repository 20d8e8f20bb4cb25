/*
 * Keeps a vertical scroll list's content positioned so a given element stays in view, by writing
 * the content's anchored Y directly. AutoGetComponents fills the references from children and the
 * "Viewport/Content" path; the move methods then read and write Content through
 * ContentAnchoredPosition3D, so Content must be assigned before any move.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace BeldeRen
{
    public class XScroll : XBehaviour
    {
        public ScrollRect ScrollRect;
        public Scrollbar Scrollbar;
        public RectTransform Content;

        public VerticalLayoutGroup ContentLayoutGroup;

        public float ScrollMaxTopPoint;
        public float PadMoveDistanceToHighCategory;

        public Vector3 ContentAnchoredPosition3D
        {
            get => Content.anchoredPosition3D;
            set => Content.anchoredPosition3D = value;
        }

        public override void AutoGetComponents()
        {
            ScrollRect = GetComponentInChildren<ScrollRect>();
            Scrollbar = GetComponentInChildren<Scrollbar>();
            Content = this.FindComponent<RectTransform>("Viewport/Content");
            ContentLayoutGroup = this.FindComponent<VerticalLayoutGroup>("Viewport/Content");
        }

        /// <summary>
        /// Update Content position according to Scrollbar's value
        /// </summary>
        /// <param name="value"></param>
        public void SetValue(float value)
        {
            if (Scrollbar != null)
            {
                Scrollbar.value = value;
            }
        }
        
        public void MoveScrollbarUp(float maxTopPoint, float elementDistance, float elementPointY)
        {
            var yPos = ContentAnchoredPosition3D.y;
            // Scrolls back by elementDistance only when the element's position, offset by the
            // current scroll, lies above maxTopPoint; e.g. yPos 50, distance 60 gives -10, clamped
            // to 0 below.
            if (maxTopPoint < yPos + elementPointY)
            {
                yPos -= elementDistance;
            }

            if (yPos < 0)
            {
                yPos = 0;
            }
            // Writing a new vector also resets X and Z to 0.
            ContentAnchoredPosition3D = new Vector3(0, yPos);
        }

        public void MoveScrollbarDown(float elementDistance, float elementPointY)
        {
            var maxTopPoint = -rectTransform.sizeDelta.y;
            // Furthest scroll offset, e.g. a 300-high view over 800-high content gives 500.
            var maxDownPoint = Mathf.Abs(rectTransform.sizeDelta.y - Content.sizeDelta.y);
            var yPos = ContentAnchoredPosition3D.y;
            var nextElementVIewPortPointY = yPos + elementPointY;
            // A zero distance targets the bottom position.
            if (elementDistance == 0)
            {
                yPos = maxDownPoint;
            } 
            else if(maxTopPoint > nextElementVIewPortPointY)
            {
                yPos += elementDistance;
                ContentAnchoredPosition3D = new Vector3(0, yPos);
                return;
            }
            
            // Snaps to the bottom when already past it, or when one more step plus the layout's
            // spacing and top padding would pass it; otherwise the content stays where it is.
            if (yPos > maxDownPoint || yPos + elementDistance + ContentLayoutGroup.spacing + ContentLayoutGroup.padding.top > maxDownPoint )
            {
                yPos = maxDownPoint;
                ContentAnchoredPosition3D = new Vector3(0, yPos);
            }

        }
    }
}
