/*
 * Controls the storage popup's tabs. On setup it selects the first storage page and locks or
 * unlocks each tab by the profile's storage unlock state. It repeats that lock pass whenever a
 * storage extension event arrives, and switching tabs also redraws the popup's tile group for the
 * new page.
 */
using ObmeRix.Data.Game;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIStorageTabGroupController : UITabGroupController
    {
        public UIStoragePopup Popup;
        VProfile ProfileInfo { get { return GameApp.GetSelectedProfile(); } }

        public override void AutoGetComponents()
        {
            Tabs = GetComponentsInChildren<UIStorageTab>();
            Popup = this.FindFirstParentComponent<UIStoragePopup>();
        }

        #region 이벤트 등록

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // Extensions
            BeldeRen.GlobalEvent.Register(GlobalEventType.ITEM_STORAGE_EXTENSIONS, RefreshTabState);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            BeldeRen.GlobalEvent.Unregister(GlobalEventType.ITEM_STORAGE_EXTENSIONS, RefreshTabState);
        }

        #endregion

        public override void Setup()
        {
            // Page one is forced and lock states are applied before base.Setup, which then
            // refreshes and activates that tab.
            CurrentTabType = ToggleSlotTypes.Storage1;
            RefreshTabState();

            base.Setup();
        }

        public void RefreshTabState()
        {
            for (var i = 0; i < Tabs.Length; i++)
            {
                if (!ProfileInfo.Storage.CheckUnlocked(Tabs[i].Type))
                {
                    Tabs[i].Lock();
                }
                else
                {
                    Tabs[i].Unlock();
                }
            }
        }

        public override void Refresh(ToggleSlotTypes type)
        {
            base.Refresh(type);
            
            // This runs after base.Refresh has updated CurrentTabType, so the tile group and the
            // later storage event handlers read the same page.
            Popup.TileGroup.Refresh(type);
        }
    }
}
