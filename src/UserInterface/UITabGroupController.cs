/*
 * Keeps one active tab in a group, with tabs indexed by array position at Awake. Refresh activates
 * every tab whose type matches, records its index and the current type, and sends a toggle-refresh
 * event; it deactivates every other tab. PreviousTab and NextTab step one position from the
 * recorded index and stop at either end. They skip a None tab and call Extension instead of
 * switching when the neighbouring tab is locked.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UITabGroupController : XBehaviour
    {
        /// <summary>
        /// Setup reads this field, so set it before calling Setup to choose the first tab.
        /// </summary>
        public ToggleSlotTypes CurrentTabType;
        protected int _currentIndex;
        public UITab[] Tabs;

        public override void AutoGetComponents()
        {
            Tabs = GetComponentsInChildren<UITab>();
        }

        public bool IsCurrentTabType(ToggleSlotTypes type)
        {
            if (CurrentTabType == type)
            {
                return true;
            }

            return false;
        }

        protected virtual void Awake()
        {
            // Tabs must already be filled before Awake runs, because the loop reads Tabs.Length.
            for (int i = 0; i < Tabs.Length; i++)
            {
                Tabs[i].Index = i;
            }
        }

        public virtual void Setup()
        {
            Refresh(CurrentTabType);
        }

        public virtual void Refresh(ToggleSlotTypes type)
        {
            for (int i = 0; i < Tabs.Length; i++)
            {
                if (Tabs[i].Type == type)
                {
                    // The virtual Activate sets CurrentTabType before the tab's own Activate runs.
                    Activate(type);

                    _currentIndex = Tabs[i].Index;
                    Tabs[i].Activate();

                    // The event is sent once per matching tab; if several tabs share a type, the
                    // last match keeps _currentIndex.
                    GlobalEvent<ToggleSlotTypes>.Send(GlobalEventType.GAME_TOGGLE_REFRESH, type);
                }
                else
                {
                    Tabs[i].Deactivate();
                }
            }
        }

        public virtual void Activate(ToggleSlotTypes type)
        {
            CurrentTabType = type;
        }

        public void RaycastOn()
        {
            for (int i = 0; i < Tabs.Length; i++)
            {
                Tabs[i].RaycastOn();
            }
        }

        public void RaycastOff()
        {
            for (int i = 0; i < Tabs.Length; i++)
            {
                Tabs[i].RaycastOff();
            }
        }

        // 이전탭이 잠금되어 있을 경우 갈수가 없게
        public void PreviousTab()
        {
            // This accepts indexes 1 through Length-1, so nothing happens from index 0; with 3
            // tabs at index 2, it moves to tab 1.
            if (_currentIndex <= Tabs.Length - 1 && _currentIndex > 0)
            {
                if (!Tabs[_currentIndex - 1].LockClick)
                {
                    var type = Tabs[_currentIndex - 1].Type;
                    switch (type)
                    {
                        case ToggleSlotTypes.None:
                            break;

                        default:
                            Refresh(type);
                            break;
                    }
                }
                else
                {
                    Tabs[_currentIndex - 1].Extension();
                }
            }
        }

        // 다음탭이 잠금되어 있을 경우 갈 수 없게
        public void NextTab()
        {
            // This accepts indexes 0 through Length-2; with 3 tabs, index 2 is the last one and
            // NextTab does nothing.
            if (_currentIndex >= 0 && _currentIndex <= Tabs.Length - 2)
            {
                if (!Tabs[_currentIndex + 1].LockClick)
                {
                    ToggleSlotTypes type = Tabs[_currentIndex + 1].Type;
                    switch (type)
                    {
                        case ToggleSlotTypes.None:
                            break;

                        default:
                            Refresh(type);
                            break;
                    }
                }
                else
                {
                    Tabs[_currentIndex + 1].Extension();
                }
            }
        }

        public void RefreshNameText()
        {
            if (Tabs.IsValid())
            {
                for (var i = 0; i < Tabs.Length; i++)
                {
                    Tabs[i].RefreshTabNameText();
                }
            }
        }
    }
}
