using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

using Rewired;

using BeldeRen;

using ObmeRix.Data;
using ObmeRix.Resource;

namespace ObmeRix.UserInterface {

    /// <summary>
    /// Inventory popup that ties the status, bag, equip, mouse and item sub-panels together and
    /// keeps the drag, selection and relic-unlock state they share.
    /// </summary>
    public class UIInventoryPopup : UIPopup {

        // ========== UI 컴포넌트 및 요소 ========== //

        // UI 서브 컴포넌트
        public UIInventoryStatus Status;
        public UIInventoryBag Bag;
        public UIInventoryEquip Equip;
        public UIInventoryMouseController MouseController;
        public UIInventoryItemController ItemController;

        // UI 상태
        public bool IsDrag;
        /// <summary>
        /// IsDrag and IsUnlockRelic are cleared by DragOff and ConsumableModeOff; RefreshCursor
        /// relies on them to know which mode to cancel when the cursor returns to Normal.
        /// </summary>
        public bool IsSwap;
        public bool IsUnlockRelic;
        public bool IsDrop = true;
        public bool IsExitInventory;
        public bool IsComparisonMode;

        // 드래그 대상 아이템 관리
        public UIInventoryTargetItem DragTargetItem { get; private set; }

        // 최근 조작 추적
        public ItemAssingedSlots LastAssingedSlot { get; set; }
        /// <summary>
        /// The Last* values are captured only when a drag image is first spawned, so they describe
        /// where the dragged item came from, not where it lands.
        /// </summary>
        public EquipmentSlotTypes LastAssingedEquipmentSlotType { get; set; }
        /// <summary>
        /// ConsumableModeOff reads LastIndex to find the bag slot whose alpha it restores.
        /// </summary>
        public int LastIndex { get; set; }

        // 아이템 상태 추적
        public List<VItem> InventoryItems;
        /// <summary>
        /// Only bag-slot equipment can be discarded or sold through this selection; RemoveItem and
        /// OnClose clear it.
        /// </summary>
        public VItem SelectInItem { get; set; }

        // ========== 컴포넌트 초기화 ========== //

        public override void AutoGetComponents() {
            Status = GetComponentInChildren<UIInventoryStatus>();
            Bag = GetComponentInChildren<UIInventoryBag>();
            Equip = GetComponentInChildren<UIInventoryEquip>();
            MouseController = GetComponentInChildren<UIInventoryMouseController>();
            ItemController = GetComponentInChildren<UIInventoryItemController>();
        }

        // ========== 이벤트 등록 및 해제 ========== //

        protected override void RegisterGlobalEvent() {
            base.RegisterGlobalEvent();
            // Every handler registered here must be unregistered with the same delegate below, or
            // it will keep firing after the popup is gone.
            GlobalEvent<SID>.Register(GlobalEventType.ITEM_REMOVED, RemoveItem);
            GlobalEvent<ItemNames>.Register(GlobalEventType.ITEM_CRAFTING, RefreshItem);
            GlobalEvent<CursorStates>.Register(GlobalEventType.GAME_CURSOR_REFRESH, RefreshCursor);
            GlobalEvent<ControllerType>.Register(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, RefreshController);
        }

        protected override void UnregisterGlobalEvent() {
            base.UnregisterGlobalEvent();
            GlobalEvent<SID>.Unregister(GlobalEventType.ITEM_REMOVED, RemoveItem);
            GlobalEvent<ItemNames>.Unregister(GlobalEventType.ITEM_CRAFTING, RefreshItem);
            GlobalEvent<CursorStates>.Unregister(GlobalEventType.GAME_CURSOR_REFRESH, RefreshCursor);
            GlobalEvent<ControllerType>.Unregister(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, RefreshController);
        }

        // ========== 아이템 관리 메서드 ========== //

        public void RefreshItem(ItemNames itemNames) {
            // Any crafting result triggers a full rebuild; the item name is not used to narrow the
            // refresh.
            RefreshAllItems();
        }

        // ========== 업데이트 메서드 ========== //

        public override void LogicUpdate() {
            base.LogicUpdate();
            // The mouse controller updates before the early returns, so it keeps running in
            // deactivate mode and in non-normal cursor states.
            MouseController.LogicUpdate();

            // 비활성화 상태일 경우 업데이트 건너뜀
            if (DeactivateMode) {
                return;
            }

            // 커서 상태가 일반 상태가 아니면 업데이트 건너뜀
            if (Singleton<CursorManager>.Instance.CursorState != CursorStates.Normal) {
                // Keyboard and pad shortcuts are ignored while dragging or unlocking a relic,
                // since those set a non-normal cursor.
                return;
            }

            // Status 창이 열려있지 않을 때 Bag 탭 이동
            if (!Status.IsOpen) {
                // Tab switching is blocked while the status details are open so the shoulder
                // buttons do not change bags underneath them.
                BagTabMove();
            }

            // 정렬 버튼 입력 처리
            if (Singleton<TSInputManager>.Instance.SortingButton.CheckState(ButtonStates.ButtonUp)) {
                Bag.Sorting();
            }

            // 아이템 정보 표시 버튼 처리
            if (Singleton<TSInputManager>.Instance.OpenBookButton.CheckState(ButtonStates.ButtonUp)) {
                Status.DetailsGroup.ClickButtonEvent();
            }

            // 아이템 버리기 버튼 처리
            if (Singleton<TSInputManager>.Instance.DiscardButton.CheckState(ButtonStates.ButtonDown)) {
                // Discard fires on ButtonDown while sort and book fire on ButtonUp.
                DiscardOrSellItem();
            }

            // 아이템 비교 모드 전환 버튼 처리
            if (Singleton<TSInputManager>.Instance.ComparisonButton.CheckState(ButtonStates.ButtonDown)) {
                if (!IsComparisonMode) {
                    // Each press flips comparison mode; OnClose always turns it off again.
                    IsComparisonMode = true;
                } else {
                    IsComparisonMode = false;
                }
            }

            // 상세 정보창 닫기 처리
            if (Singleton<TSInputManager>.Instance.UICancelButton.CheckState(ButtonStates.ButtonUp) && Status.IsOpen) {
                Status.DetailsGroup.Hide();
            }
        }

        // ========== 탭 관리 메서드 ========== //

        private void BagTabMove() {
            // 왼쪽 탭 이동 버튼 처리
            if (Singleton<TSInputManager>.Instance.UILowPreviousButton.CheckState(ButtonStates.ButtonDown)) {
                Bag.TabGroup.PreviousTab();
            }

            // 오른쪽 탭 이동 버튼 처리
            if (Singleton<TSInputManager>.Instance.UILowNextButton.CheckState(ButtonStates.ButtonDown)) {
                Bag.TabGroup.NextTab();
            }
        }

        // ========== 아이템 제거/판매 메서드 ========== //

        public void DiscardOrSellItem() {
            // 판매 및 제거 조건 검사
            if (SelectInItem == null) {
                return;
            }
            // 가방 슬롯에 있는 아이템이 아니라면
            if (SelectInItem.AssingedSlot != ItemAssingedSlots.BagSlot) {
                return;
            }
            // 현재 장비 아이템이 아니면 버릴 수 없음
            if (JsonDataManager.FindItemDataClone(SelectInItem.Name).Type != ItemTypes.Equipment) {
                // Non-equipment items such as quest items or runes can never be sold or dropped
                // from here.
                return;
            }

            // 상점 팝업이 열려있다면, 아이템을 판매
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.IsLeftShopPopup) {

                // Selling takes priority over dropping whenever a shop popup is open on the left.
                Log.Info(LogTags.UI_Inventory
                        , "상점에 아이템({0})을 판매합니다."
                        , EnumStringEx.ToLogString(SelectInItem.Name));
                MouseController.SellItem(SelectInItem);

            } else if (UIInventoryHandler.CheckDroppableItem()) {
                Log.Info(LogTags.UI_Inventory
                        , "바닥에 아이템({0})을 버립니다."
                        , EnumStringEx.ToLogString(SelectInItem.Name));
                UIInventoryHandler.ThrowGroundItem(SelectInItem);
            }
            else {
                Log.Warning(LogTags.UI_Inventory
                        , "아이템({0})을 버릴 수 없습니다. 버릴 수 없는 아이템입니다."
                        , EnumStringEx.ToLogString(SelectInItem.Name));
            }
            
        }

        // ========== 인벤토리 UI 초기화 메서드 ========== //

        protected override void OnStart() {
            // 초기화
            Bag.TabGroup.CurrentTabType = ToggleSlotTypes.Equipment;
            // Tab type is forced to Equipment and the equip tile group is cleared before the slot
            // groups are set up, so the first refresh starts from empty slots.
            Equip.UIEquipTileGroup.ClearSlot();

            // 가방 슬롯, 상시 장착 유물 슬롯, 룬 슬롯 초기화
            SetBagSlotGroup();
            SetRelicSlotGroup();
            SetRuneSlotGroup();

            // 아이템 목록 설정
            RefreshAllItems();
        }

        // ========== 인벤토리 UI 관리 메서드 ========== //

        public override void Open() {
            base.Open();
            Bag.TabGroup.Setup();
            Equip.WearableEquipment.Clear();
            Status.Open();

            // Pointer events are registered on both Open and Activate so they are restored after
            // another popup deactivated this one.
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController
                .RegisterActivatePointerEvents(PointerEvents);
        }

        public override void Activate() {
            base.Activate();

            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController
                .RegisterActivatePointerEvents(PointerEvents);

            // 현재 입력 컨트롤러가 게임패드일때
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick) {
                OpenPadToActivate();
            }
        }

        private void OpenPadToActivate() {
            // 인게임 메뉴창을 열었다가, 다시 인벤토리 팝업창을 열었을 경우
            // 인벤토리 설정 버튼
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName == UIPopupNames.ItemEngraving) {
                // The select indices 1 and 24 pick the settings and close buttons in the select
                // controller's order; changing the button layout shifts them.
                XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(1);
                return;
            }

            // 인벤토리 닫기 버튼
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(24);
        }

        // ========== 슬롯 그룹 초기화 메서드 ========== //

        /// <summary>
        /// 소지품 슬롯 그룹 설정 : 가방 슬롯, 왼쪽 하단 장신구 슬롯 초기화
        /// </summary>
        private void SetBagSlotGroup() {
            Bag.BagTileGroup.Setup();
        }

        /// <summary>
        /// 상시 장착 유물 슬롯 그룹 설정
        /// </summary>
        private void SetRelicSlotGroup() {
            // The relic and rune groups may be absent, so both are null-checked; the bag tile
            // group is assumed to exist.
            Equip.RelicTileGroup?.Setup();
        }

        /// <summary>
        /// 룬 슬롯 설정
        /// </summary>
        private void SetRuneSlotGroup() {
            if (Bag.RuneGroup != null) {
                Bag.RuneGroup.Setup();
            }
        }

        // ========== 아이템 모두 초기화 ========== //

        public void RefreshAllItems() {
            Log.Info(LogTags.UI_Inventory, "소지품의 모든 아이템(장비/퀘스트/룬) 슬롯을 갱신합니다.");

            if (Bag != null) {
                if (Bag.RuneGroup != null) {
                    Bag.RuneGroup.Refresh();
                }
                if (Bag.BagTileGroup != null) {
                    // Slots are emptied before RefreshItems reassigns them, so no item is left
                    // shown in a stale slot.
                    Bag.BagTileGroup.UnassignAllItemsOfSlot();
                }
                if (Equip.UIEquipTileGroup != null) {
                    Equip.UIEquipTileGroup.UnassignAllItemsOfSlot();
                }
            }

            RefreshItems();
        }

        public void RefreshItems() {
            // 드래그 중이면 드래그 아이템은 초기화에서 건너뜀
            var items = GameApp.GetSelectedProfile().Inventory.GetItems();
            if (items.IsValid()) {
                for (int i = 0; i < items.Count; i++) {
                    // The item currently being dragged is skipped so its slot is not filled while
                    // its image follows the cursor.
                    if (DragTargetItem == null || items[i] != DragTargetItem.ItemInfo) {
                        ItemController.RefreshItems(items[i]);
                    }
                }
            }
        }

        // ========== 팝업 닫기 메서드 ========== //

        protected override void CloseAll() {
            // The window's first popup is despawned before the base close so it does not remain
            // open alone.
            XStaticBehaiour<UIManager>.Instance.PopupManager.DespawnWindowFirstPopup();
            base.CloseAll();
        }

        public override void OnClose(bool result) {

            // 드래그 상태 해제
            if (IsDrag) {
                // A drag still active at close removes the dragged item from the inventory list
                // rather than returning it to its slot.
                CloseToDrag();
            }

            if (Singleton<CursorManager>.Instance.CursorState == CursorStates.UnlockRelic) {
                // 마우스/커서 상호작용 초기화
                MouseController.ResetMouseEvent();
            }

            // 선택된 아이템 정보 초기화
            SelectInItem = null;

            // 상태 표시 닫기
            Status.OnClose();

            // 비교 모드 비활성화
            IsComparisonMode = false;

            // 팝업 닫기 가능하도록 설정 추가: 팝업 종료, 아이템 획득 UI
            XStaticBehaiour<UIManager>.Instance.PopupManager.IsLockCancelPopup = false;

            // 상위 클래스의 OnClose 호출
            base.OnClose(result);
        }

        private void CloseToDrag() {
            // CloseToDrag must run before DragOff, since DragOff clears DragTargetItem and its SID
            // would be lost.
            RemoveItem(DragTargetItem.ItemInfo.SID);
            DragOff();
            IsSwap = false;

            // 소비 아이템 슬롯 초기화
            Bag.BagTileGroup.Clear();
            Equip.RelicTileGroup?.Clear();
        }

        // ========== 드래그 관리 메서드 ========== //

        public void DragOn() {
            IsDrag = true;
            // While dragging, the tab raycasts are off and popup cancel is locked; DragOff undoes
            // all three in the same way.
            Singleton<CursorManager>.Instance.SetCursor(CursorStates.HandGrab);
            OffRaycastTab();
            Log.Info(LogTags.UI_Inventory, "아이템을 드래그합니다.");

            // 팝업 닫기 기능 비활성화 추가: 팝업 종료, 아이템 획득 UI
            XStaticBehaiour<UIManager>.Instance.PopupManager.IsLockCancelPopup = true;

            // 드랍 라인 표시하기
            GlobalEvent.Send(GlobalEventType.ITEM_DRAG_ON);
        }

        public void DragOff() {
            IsDrag = false;
            Singleton<CursorManager>.Instance.SetCursor(CursorStates.Normal);
            OnRaycastTab();
            Log.Info(LogTags.UI_Inventory, "아이템을 드래그를 해제합니다.");

            // 드랍 라인 끄기
            GlobalEvent.Send(GlobalEventType.ITEM_DRAG_OFF);

            // 팝업 닫기 기능 활성화 추가: 팝업 종료, 아이템 획득 UI
            XStaticBehaiour<UIManager>.Instance.PopupManager.IsLockCancelPopup = false;


            // Deselection comes last so the drag image is released after the cursor and lock are
            // restored.
            DeselectTargetItem();
        }

        // ========== 소비 아이템 관련 메서드 ========== //

        public void BreakRelicOn(int index) {
            // Entering relic-unlock mode sets the UnlockRelic cursor; returning the cursor to
            // Normal routes through RefreshCursor into ConsumableModeOff.
            Singleton<CursorManager>.Instance.SetCursor(CursorStates.UnlockRelic);

            var slot = Bag.BagTileGroup.GetSlot(index);
            IsUnlockRelic = true;

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick) {
                Equip.RelicTileGroup?.SetUnlockPadMoveIndex();
                var selectController = XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController;
                selectController.Deselect(selectController.CurrentIndex);
                // Index 11 moves pad focus into the relic area; ConsumableModeOff sends it back to
                // index 24.
                selectController.Select(11);
            }
            if (slot != null) {
                slot.SelectedAlpha();
            }

            Equip.WearableEquipment.ShowNormalEquipRelicSlotFrame(WearableSlotTypes.Lock);

            OffRaycastTab();
        }

        public void ConsumableModeOff() {
            var slot = Bag.BagTileGroup.GetSlot(LastIndex);
            Bag.BagTileGroup.ConsumableItemInfo = null;
            IsUnlockRelic = false;

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick) {
                Equip.RelicTileGroup?.SetDefaultPadMoveIndex();
                var selectController = XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController;
                selectController.Deselect(selectController.CurrentIndex);
                selectController.Select(24);
            }
            if (slot != null) {
                slot.AssignedItemIcon.AnimationImage.SetAlpha(1f);
                slot.AssignedItemGrade.SetAlpha(1f);
                slot.TargetModeIcon = false;
            }
        }

        // ========== 슬롯 요소 추가 관련 메서드 ========== //

        /// <summary>
        /// 제거시 슬롯에서 아이템 제거
        /// </summary>
        private void SlotRemove(VItem itemInfo) {
            if (itemInfo != null) {
                if (itemInfo.AssingedSlot == ItemAssingedSlots.BagSlot) {
                    Bag.BagTileGroup.UnassignItemOfSlot(itemInfo.SlotIndex);
                } else if (itemInfo.AssingedSlot == ItemAssingedSlots.EquipmentSlot) {
                    // Equipment-slot removal clears the whole equip tile group instead of one slot
                    // index.
                    Equip.UIEquipTileGroup.ClearSlot();
                }
            }
        }

        public void OnRaycastTab() {
            Bag.TabGroup.RaycastOn();
        }

        public void OffRaycastTab() {
            Bag.TabGroup.RaycastOff();
        }

        // ========== 드래그 대상 아이템 관리 메서드 ========== //

        /// <summary>
        /// 드래그 중인 아이템 타겟 선택 해제
        /// </summary>
        public void DeselectTargetItem() {
            if (DragTargetItem != null) {
                DragTargetItem.Deselect();
                DragTargetItem = null;
            }
        }

        /// <summary>
        /// 드래그 시 이미지 생성 함수
        /// </summary>
        public void SpawnDragTargetItem(VItem targetItemInfo) {
            // Only one drag image exists at a time; a second call while one is held is ignored and
            // the Last* values stay unchanged.
            if (DragTargetItem == null) {
                DragTargetItem = ResourcesManager.SpawnInvenTargetItem(targetItemInfo);
                LastAssingedSlot = targetItemInfo.AssingedSlot;
                LastAssingedEquipmentSlotType = targetItemInfo.EquipedSlotType;
                LastIndex = targetItemInfo.SlotIndex;
            }
        }

        #region 아이템 선택 관리

        /// <summary>
        /// 아이템 SID를 통한 보유 아이템 제거 함수 : 전체 보유 아이템에서만 제거
        /// </summary>
        public void RemoveItem(SID itemSID) {
            // Matches by SID, so an SID not in the list does nothing; the selection is dropped
            // before the slot and list entry are removed.
            var item = InventoryItems.FirstOrDefault(i => i.SID == itemSID);
            if (item != null) {
                SelectOut(item);
                SlotRemove(item);
                InventoryItems.Remove(item);
            }
        }

        public void SelectIn(VItem itemInfo) {
            // Reselecting the same item is a no-op, so it is not logged twice.
            if (itemInfo == null || SelectInItem == itemInfo) {
                return;
            }
            SelectInItem = itemInfo;
            Log.Info(LogTags.UI_Inventory, "아이템({0})을 선택합니다.", EnumStringEx.ToLogString(itemInfo.Name));
        }

        public void SelectOut(VItem itemInfo) {
            if (SelectInItem == itemInfo) {
                SelectInItem = null;
                Log.Info(LogTags.UI_Inventory, "아이템({0})을 선택 해제합니다.", EnumStringEx.ToLogString(itemInfo.Name));
            }
        }

        #endregion

        // ========== 컨트롤러 메서드 ========== //

        public void RefreshCursor(CursorStates state) {
            if (state == CursorStates.Normal) {
                if (IsUnlockRelic) {
                    ConsumableModeOff();
                } else if (IsDrag) {
                    // Relic-unlock mode is checked before drag, so when both flags are set only
                    // the unlock mode is cancelled.
                    MouseController.CancelDrag();
                }
            }
        }

        // ========== 컨트롤러 타입 변경 메서드 ========== //

        public void RefreshController(ControllerType controllerType) {
            // A drag in progress is cancelled on switching to a gamepad because it cannot continue
            // without the mouse.
            if (controllerType == ControllerType.Joystick && IsDrag) {
                MouseController.CancelDrag();
            }
        }
    }
}
