/*
 * Shows the selected character's relic slots, essence slots and a synergy list in one popup. Awake
 * numbers the slots of both groups once through Setup. Each Open refreshes both slot groups, then
 * gives the synergy scroll a reference back to this popup and rebuilds it in Default mode. That
 * rebuild in turn calls RegisterSelectPoint, so pointer events are collected only after the
 * synergy elements exist.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UICharacterItemPopup : UIPopup
    {
        public UICharacterRelicSlotGroup RelicSlotGroup;
        public UICharacterEssenceSlotGroup EssenceSlotGroup;
        public UICharacterRelicSynergyScroll SynergyScroll;

        public override void AutoGetComponents()
        {
            SynergyScroll = GetComponentInChildren<UICharacterRelicSynergyScroll>();
            RelicSlotGroup = GetComponentInChildren<UICharacterRelicSlotGroup>();
            EssenceSlotGroup = GetComponentInChildren<UICharacterEssenceSlotGroup>();
        }
        protected override void Awake()
        {
            base.Awake();
            
            RelicSlotGroup.Setup();
            EssenceSlotGroup.Setup();
        }
        public override void Open()
        {
            base.Open();

            RefreshItems();

            // ItemPopup has to be set before Refresh, because a Default-mode Refresh calls
            // ItemPopup.RegisterSelectPoint.
            SynergyScroll.ItemPopup = this;
            SynergyScroll.Refresh(UIModeTypes.Default);
        }

        public void RegisterSelectPoint()
        {
            // Runs after the synergy elements are spawned, so the collected pointer events include
            // them.
            PointerEvents = GetComponentsInChildren<TSUIPointerEvent>();
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.RegisterActivatePointerEvents(PointerEvents);

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                // With a joystick, selection starts at index 2000, the same value that synergy
                // elements use as their right neighbour.
                XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(2000);
            }
        }
        public void RefreshItems()
        {
            RelicSlotGroup.Refresh();
            EssenceSlotGroup.Refresh();
        }
    }
}
