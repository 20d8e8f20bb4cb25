/*
 * Each frame in LateUpdate, copies Size onto the assigned scrollbar's handle size, so the handle
 * keeps that size after the frame's Update calls.
 */
using BeldeRen;

using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class ScrollBarSize : XBehaviour
    {
        public Scrollbar Bar;
        public float Size;

        public void LateUpdate()
		{
            RefreshSize();
        }

        private void RefreshSize()
        {
            Bar.size = Size;
        }
    }
}
