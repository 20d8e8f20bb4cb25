/*
 * Collects the bag's child widgets (tab group, tile grid, rune group and sort button) and forwards
 * tab changes and sort requests to them. Sorting is wired to the sort button in OnStart.
 */
using BeldeRen;

using ObmeRix.Data.Game;

namespace ObmeRix.UserInterface
{
    public class UIInventoryBag : XBehaviour
    {
        public UIInvenTabGroup TabGroup;

        public UIInvenBagTileGroup BagTileGroup;

        public UIInvenRuneGroup RuneGroup;

        public UIBagSorting BagSorting;

        public override void AutoGetComponents()
        {
            BagTileGroup = GetComponentInChildren<UIInvenBagTileGroup>();
            RuneGroup = GetComponentInChildren<UIInvenRuneGroup>();
            TabGroup = GetComponentInChildren<UIInvenTabGroup>();
            BagSorting = GetComponentInChildren<UIBagSorting>();
        }

        public void ChangeTab(ToggleSlotTypes toggleSlotType)
        {
            // Choosing the tab already shown does nothing, so its content is not rebuilt.
            if (toggleSlotType != TabGroup.CurrentTabType)
            {
                TabGroup.Refresh(toggleSlotType);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            SetBagSortButton();
        }

        public void SetBagSortButton()
        {
            BagSorting.RegisterOnClickUpCallback(Sorting);
        }

        public void Sorting()
        {
            // 행동 제약 상태에서는 정상적인 정렬이 어려움
            if (Singleton<CursorManager>.Instance.CursorState != CursorStates.Normal)
            {
                // Any cursor state other than Normal skips the sort without logging.
                return;
            }
            Log.Info(LogTags.UI_Inventory, "인벤토리 가방의 아이템을 정렬합니다.");

            BagSorting.BagSorting();
        }
    }
}
