using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// One canvas of the UI, named by OrderName. UICanvasManager finds every CanvasOrder below it
    /// and calls SetSortingOrder once, so each canvas draws in the order of CanvasOrderNames:
    /// Ingame at the back, Effect in front.
    /// </summary>
    public class CanvasOrder : XBehaviour
    {
        /// <summary>
        /// Sorting orders are this many apart, so a canvas nested under one of them can sort
        /// itself in between without passing the next canvas.
        /// </summary>
        public const int SORTING_ORDER_INTERVAL = 100;

        public CanvasOrderNames OrderName;
        public Canvas Canvas;

        public override void AutoGetComponents()
        {
            Canvas = GetComponent<Canvas>();
        }

        /// <summary>
        /// Without a Canvas on this object there is nothing to sort and nothing changes.
        /// </summary>
        public void SetSortingOrder()
        {
            if (Canvas == null)
            {
                Canvas = GetComponent<Canvas>();
            }

            if (Canvas != null)
            {
                Canvas.overrideSorting = true;
                Canvas.sortingOrder = (int)OrderName * SORTING_ORDER_INTERVAL;
            }
        }
    }
}
