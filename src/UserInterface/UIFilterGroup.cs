/*
 * Holds the child UIFilter components and, on Awake, gives each one a back-reference to this group
 * and refreshes it. Refresh(type) activates the filters of that type and deactivates all others.
 * ClickEvent is an empty virtual hook.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIFilterGroup : XBehaviour
    {
        public UIFilter[] Filters;

        public override void AutoGetComponents()
        {
            // GetComponentsInChildren also includes a UIFilter on this group's own GameObject.
            Filters = GetComponentsInChildren<UIFilter>();
        }

        protected void Awake()
        {
            Setup();
        }

        public void Setup()
        {
            for (int i = 0; i < Filters.Length; i++)
            {
                Filters[i].CategoryGroup = this;
                Filters[i].Refresh();
            }
        }

        public void Refresh(UIFilterTypes slotType)
        {
            for (int i = 0; i < Filters.Length; i++)
            {
                if (Filters[i].Type == slotType)
                {
                    // Every filter whose type matches is activated, not only the first one.
                    Filters[i].Activate();
                }
                else
                {
                    Filters[i].Deactivate();
                }
            }
        }

        public virtual void ClickEvent(UIFilterTypes slotType)
        {
        }
    }
}
