/*
 * Drives one bag tile of the inventory. It shows the assigned item's icon and, for soul gems and
 * prayers, a level counter, and it turns pointer input into inventory actions. Assign stamps the
 * item with the bag slot and adds it to the inventory list, and Unassign hides the counter.
 * Hovering marks the tile as the parent group's selected tile and outlines the equipment slots
 * that fit the item. Left clicks start or finish drags depending on the cursor state, and right
 * clicks send the item to the open left-side popup or equip or use it. Prayers and soul gems get
 * their own detail panels, placed at the tile position plus a per-type offset.
 */
using DG.Tweening;
using Rewired;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using System.Collections.Generic;

namespace ObmeRix.UserInterface
{
    public class UIBagSlotTile : UIInvenSlotTile
    {
        /// <summary>
        /// Found on the direct parent in AutoGetComponents; swaps, equipping, consumable use and
        /// SelectTile tracking all go through it.
        /// </summary>
        public UIInvenBagTileGroup BagTileGroupController;
        /// <summary>
        /// Stamped onto every item passed to Assign; DiscardOrSellItem only acts on items that
        /// still carry BagSlot.
        /// </summary>
        public ItemAssingedSlots AssingedSlot = ItemAssingedSlots.BagSlot;

        /// <summary>
        /// Shown only for soul gems and prayers, where it displays the item level.
        /// </summary>
        public TMPro.TextMeshProUGUI CountText;

        /// <summary>
        /// Added to the tile's anchored position to place the prayers detail panel;
        /// SoulGemDetailOffset does the same for the soul gem panel.
        /// </summary>
        public Vector3 PrayersDetailOffset;
        public Vector3 SoulGemDetailOffset;

        protected override void Awake()
        {
            base.Awake();
            // Set after base.Awake; this is the slot type sent with the ITEM_DROP events raised
            // from this tile.
            SlotType = SlotTypes.Bag;
        }

        public override void AutoGetComponents()
        {
            // The group must sit on the tile's direct parent, since only the parent is searched.
            BagTileGroupController = transform.parent.GetComponent<UIInvenBagTileGroup>();
            CountText = TSComponentEx.FindComponent<TMPro.TextMeshProUGUI>(this, "Count Text");
        }

        public void Setup(int index)
        {
            // UIInvenBagTileGroup.Setup passes the array position, so GetSlot(i) and
            // BagSlotTiles[i] name the same tile.
            Index = index;
            CountText.SetActive(false);
        }

        public override void Assign(VItem itemInfo)
        {
            base.Assign(itemInfo);

            Log.Info(LogTags.UI_Inventory, " 아이템({0})을 가방에 할당합니다.", itemInfo.Name.ToLogString());
            // Marks the item as held in the bag, which DiscardOrSellItem checks before selling or
            // dropping it.
            itemInfo.SetAssingedSlot(AssingedSlot);

            RefreshCountText(itemInfo);

            // The membership check keeps a repeated Assign of the same item from listing it twice.
            if (!Inventory.InventoryItems.Contains(itemInfo))
            {
                Inventory.InventoryItems.Add(itemInfo);
            }
        }

        public override void Unassign()
        {
            base.Unassign();
            RefreshCountText(null);
        }

        private void RefreshCountText(VItem itemInfo)
        {
            // The decision uses AssignedItemData rather than the argument. For a level 3 soul gem
            // the text reads x3 with a smaller x, and every other case hides the text.
            if (AssignedItemData.IsValid())
            {
                switch (AssignedItemData.Type)
                {
                    case ItemTypes.Soulgem:
                    case ItemTypes.Prayers:
                        CountText.SetText($"<size=20>x</size>{itemInfo.Level}");
                        CountText.SetActive(true);
                        return;
                    default:
                        break;
                }
            }
            CountText.SetActive(false);
        }

        //#==========================================================================#
        // # 아이콘
        //#==========================================================================#

        /// <summary> 아이템 스프라이트 (아이콘 및 테두리) 갱신 </summary>
        public override void RefreshImages()
        {
            // Prayers take their sprite from the prayers name converted from the item name and are
            // enlarged to 1.25; every other item uses the base sprites.
            if (AssignedItemData.IsValid())
            {
                if (AssignedItemData.Type == ItemTypes.Prayers)
                {
                    string spriteName = AssignedItemData.Name.ToString().ConvertTo<PrayersNames>().GetSpriteName();
                    SetIconSprite(spriteName);

                    float iconScale = 1.25f;
                    AssignedItemIcon.localScale = Vector3.one * iconScale;
                    return;
                }
            }

            base.RefreshImages();
            // Resets the scale so that a tile which last showed a prayers item does not stay
            // enlarged.
            AssignedItemIcon.localScale = Vector3.one;
        }

        //#==========================================================================#
        // # 인벤토리 타일 (Bag Group) 이벤트
        //#==========================================================================#

        public override void MouseEnterEvent()
        {
            base.MouseEnterEvent();

            // 선택 프레임
            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, transform);

            // Outlines the equipment slots the hovered item could be worn in.
            ShowWarableFrame();

            // Recorded on the group so it knows which tile is under the pointer; MouseExitEvent
            // clears it again.
            BagTileGroupController.SelectTile = this;
        }

        public override void MouseExitEvent()
        {
            base.MouseExitEvent();

            BagTileGroupController.SelectTile = null;
        }

        /// <summary>
        /// 좌클릭시 아이템 이동.
        /// </summary>
        public override void MouseClickEvent()
        {
            // Shift plus left click sells or drops equipment before the normal click handling
            // runs.
            if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal)
            {
                // 좌클릭과 동시에 Shift 키가 눌러져있을경우.
                if (Input.GetKey(KeyCode.LeftShift))
                {
                    DiscardOrSellItem();
                }
            }

            // The cursor state is read again instead of reusing the earlier check, so the branch
            // taken reflects any change made by the shift handling.
            if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal)
            {
                NormalStateMouseClickOperate();
            }
            else if (Singleton<CursorManager>.Instance.CursorState == CursorStates.HandGrab)
            {
                GrabStateMouseClickOperate();
            }
        }

        public override void RightEvent()
        {
            base.RightEvent();
            // Right clicks do nothing on empty tiles or ETC items, and they only act while nothing
            // is held on the cursor.
            if (!CheckAssignItem())
            {
                return;
            }

            ItemData itemData = JsonDataManager.FindItemDataClone(AssignedItemInfo.Name);
            if (itemData.Type == ItemTypes.ETC)
            {
                return;
            }

            if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal)
            {
                // Popups are tried in the order engraving, book of runes, storage; the first open
                // one takes the item, and the default equip or use runs only when none of them is
                // open.
                if (TryEngravingPopupAssigned())
                {
                    _slotGlobalEventHandler.Engraving(AssignedItemInfo);
                    return;
                }
                else if (TryBookOfRunesPopupAssigned())
                {
                    _slotGlobalEventHandler.AssignedBookOfRunes(AssignedItemInfo);
                    return;
                }
                else if (TryStoragePopupAssinged())
                {
                    // With storage open, only equipment moves there and the tile is emptied; other
                    // item types stay where they are.
                    if (itemData.Type == ItemTypes.Equipment)
                    {
                        ProfileInfo.Storage.Add(AssignedItemInfo);
                        Unassign();
                        return;
                    }
                }
                else
                {
                    DefaultInvenRightClickOperate();
                }
            }
        }

        // 지원무기에 착용이 가능할시 장비 프레임을 표시
        private void ShowWarableFrame()
        {
            // No outline is shown while an item is being dragged or when the tile is empty.
            if (Inventory.IsDrag)
            {
                return;
            }

            if (!CheckAssignItem())
            {
                return;
            }

            ItemData assignItemData = JsonDataManager.FindItemDataClone(AssignedItemInfo.Name);
            if (assignItemData.IsValid())
            {
                if (assignItemData.Type == ItemTypes.Equipment)
                {
                    List<EquipmentSlotTypes> arraies = new List<EquipmentSlotTypes>();
                    // Only items that list at least one equipment slot type get outlines.
                    if (assignItemData.EquipmentSlotTypes.IsValidArray())
                    {
                        arraies.AddRange(assignItemData.EquipmentSlotTypes);
                        Inventory.Equip.WearableEquipment.ShowWearableEquipmentSlotFrame(assignItemData.EquipmentSlotTypes);
                    }
                }
            }
        }

        /// <summary>
        /// Only equipment in the bag slot qualifies. An open shop sells it; otherwise it is dropped
        /// on the ground if dropping is allowed, and if not, a warning is logged.
        /// </summary>
        private void DiscardOrSellItem()
        {
            if (AssignedItemInfo == null)
            {
                return;
            }

            if (AssignedItemInfo.AssingedSlot != ItemAssingedSlots.BagSlot)
            {
                return;
            }

            ItemData itemData = JsonDataManager.FindItemDataClone(AssignedItemInfo.Name);
            if (itemData.Type != ItemTypes.Equipment)
            {
                return;
            }

            if (XStaticBehaiour<UIManager>.Instance.PopupManager.IsLeftShopPopup)
            {
                Log.Info(LogTags.UI_Inventory, "상점에 아이템({0})을 판매합니다.", AssignedItemInfo.Name.ToLogString());
                Inventory.MouseController.SellItem(AssignedItemInfo);
                return;
            }

            if (UIInventoryHandler.CheckDroppableItem())
            {
                Log.Info(LogTags.UI_Inventory, "바닥에 아이템({0})을 버립니다.", AssignedItemInfo.Name.ToLogString());
                UIInventoryHandler.ThrowGroundItem(AssignedItemInfo);
                return;
            }

            Log.Warning(LogTags.UI_Inventory, "아이템({0})을 버릴 수 없습니다. 버릴 수 없는 아이템입니다.", AssignedItemInfo.Name.ToLogString());
        }

        /// <summary>
        /// 슬롯버튼 좌클릭시 실행할 기본 로직 (저장소 및 상점 체크가 해제됨)
        /// </summary>
        private void NormalStateMouseClickOperate()
        {
            // A filled tile begins dragging its item by SID unless it is an ETC item; an empty
            // tile accepts the item that is already being dragged.
            if (CheckAssignItem())
            {
                ItemData itemData = JsonDataManager.FindItemDataClone(AssignedItemInfo.Name);
                if (itemData.Type == ItemTypes.ETC)
                {
                    return;
                }
                GlobalEvent<int>.Send(GlobalEventType.ITEM_BEGINDRAG, AssignedItemInfo.SID);
            }
            else
            {
                if (Inventory.DragTargetItem != null)
                {
                    GlobalEvent<SlotTypes>.Send(GlobalEventType.ITEM_DROP, SlotType);
                }
            }
        }

        private void GrabStateMouseClickOperate()
        {
            // Clicking an empty tile while holding an item drops it here, and clicking the held
            // item's own tile drops it back.
            if (!IsAssigned)
            {
                GlobalEvent<SlotTypes>.Send(GlobalEventType.ITEM_DROP, SlotType);
                return;
            }

            if (AssignedItemInfo != Inventory.DragTargetItem.ItemInfo)
            {
                // If the held item came from one of the storage tabs, this tile's item goes to
                // storage at the held item's slot index and the held item drops into the bag; any
                // other source swaps through the group.
                ToggleSlotTypes slotType = Inventory.DragTargetItem.ItemInfo.ToggleSlotType;
                if (slotType == ToggleSlotTypes.Storage1 ||
                    slotType == ToggleSlotTypes.Storage2 ||
                    slotType == ToggleSlotTypes.Storage3)
                {
                    ProfileInfo.Storage.Add(AssignedItemInfo, Inventory.DragTargetItem.ItemInfo.SlotIndex);
                    GlobalEvent<SlotTypes>.Send(GlobalEventType.ITEM_DROP, SlotTypes.Bag);
                }
                else
                {
                    BagTileGroupController.SwapBagSlot(AssignedItemInfo);
                }
            }
            else
            {
                GlobalEvent<SlotTypes>.Send(GlobalEventType.ITEM_DROP, SlotType);
            }
        }

        /// <summary>
        /// 우클릭하여 착용이 가능한 아이템일 경우 인벤토리로.
        /// </summary>
        private void DefaultInvenRightClickOperate()
        {
            // Equipment is equipped through the group and its details are reopened, consumables
            // are used, and any other type is ignored.
            ItemData itemData = JsonDataManager.FindItemDataClone(AssignedItemInfo.Name);
            if (itemData.Type == ItemTypes.Equipment)
            {
                BagTileGroupController.MoveToEquipment(AssignedItemInfo);
                SpawnItemDetails();
            }
            else if (itemData.Type == ItemTypes.Consumable)
            {
                BagTileGroupController.ConsumableItemHandler.Use(AssignedItemInfo);
            }
        }

        //#==========================================================================#
        // # 아이템 세부 정보
        //#==========================================================================#

        protected override void SpawnItemDetails()
        {
            // Nothing is spawned when TrySpawnItemDetails refuses; prayers and soul gems get their
            // own panels and every other item gets the base panel.
            if (!TrySpawnItemDetails())
            {
                return;
            }

            if (AssignedItemData.Type == ItemTypes.Prayers)
            {
                SpawnPrayersDetails();
            }
            else if (AssignedItemData.Type == ItemTypes.Soulgem)
            {
                SpawnSoulGemDetails();
            }
            else
            {
                base.SpawnItemDetails();
            }
        }

        private void SpawnPrayersDetails()
        {
            UIDetails detailsController = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.InventoryPrayers);
            if (detailsController != null)
            {
                // Stored in _details so the tile keeps a reference to the spawned panel, as it
                // does for base panels.
                _details = detailsController;

                // For example, a tile at (100, -50, 0) with an offset of (200, 0, 0) places the
                // panel at (300, -50, 0).
                Vector3 detailsPos = rectTransform.anchoredPosition3D + PrayersDetailOffset;
                UIPrayersDetails prayersDetatils = detailsController as UIPrayersDetails;
                if (prayersDetatils != null)
                {
                    string prayersName = AssignedItemData.Name.ToString();
                    // The item name is converted to a prayers name to fetch the prayers data the
                    // panel shows.
                    PrayersData prayersData = JsonDataManager.FindPrayersDataClone(prayersName.ConvertTo<PrayersNames>());
                    prayersDetatils.Setup(prayersData);
                    prayersDetatils.anchoredPosition3D = detailsPos;
                }
            }
        }

        private void SpawnSoulGemDetails()
        {
            UIDetails detailsController = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.InventorySoulGem);
            if (detailsController != null)
            {
                _details = detailsController;

                // Positioned the same way as the prayers panel, using SoulGemDetailOffset.
                Vector3 detailsPos = rectTransform.anchoredPosition3D + SoulGemDetailOffset;
                UISoulGemDetails soulGemDetatils = detailsController as UISoulGemDetails;
                string name = AssignedItemData.Name.ToString();
                // The item name converted to a soul gem name is all this panel is given.
                SoulGemNames soulgemName = name.ConvertTo<SoulGemNames>();
                soulGemDetatils.Setup(soulgemName);
                soulGemDetatils.anchoredPosition3D = detailsPos;
            }
        }
    }
}
