/*
 * Base inventory slot tile. It shows an assigned item's icon and grade frame, passes pointer
 * events to virtual handlers that subclasses extend, and opens or closes an item details popup on
 * hover. Assign stores the item and its data, then redraws. Unassign hides the images, or leaves
 * them half transparent for the item being dragged, and then clears the item. TargetModeIcon links
 * these steps: SelectedAlpha sets it, the global drag-off event hides flagged icons, and a new
 * assignment clears it. The owning inventory popup is looked up on every access.
 */
using DG.Tweening;
using Sirenix.OdinInspector;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIItemSlotTile : TSUIPointerEvent
    {
        [TitleGroup("Reference")]
        public CanvasGroup CanvasGroup;
        public TSUIAnimationImage AssignedItemIcon;
        public Image AssignedItemGrade;

        public SlotTypes SlotType;

        public bool isInclude;

        public UIInventoryPopup Inventory
        {
            get
            {
                // Uses the popup manager's right popup when it is the inventory, otherwise the
                // nearest parent inventory popup. The result can be null, and some callers check
                // for that.
                if (XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopupName == UIPopupNames.Inventory)
                {
                    return XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup as UIInventoryPopup;
                }
                return GetComponentInParent<UIInventoryPopup>();
            }
        }

        public int Index { get; set; }
        /// <summary>
        /// Set by OnAssign and cleared by Unassign. It does not follow AssignedItemInfo, which an
        /// essence assignment leaves untouched.
        /// </summary>
        public bool IsAssigned { get; private set; }
        /// <summary>
        /// Marks an icon left half transparent as a drag source, so HideItemSlot knows to hide it
        /// when the drag ends.
        /// </summary>
        public bool TargetModeIcon { get; set; }

        public VProfile ProfileInfo
        {
            get
            {
                return GameApp.GetSelectedProfile();
            }
        }

        public VItem AssignedItemInfo { get; protected set; }
        public ItemData AssignedItemData { get; protected set; }

        public override void AutoGetComponents()
        {
            CanvasGroup = GetComponentInChildren<CanvasGroup>();
            AssignedItemIcon = TSComponentEx.FindComponent<TSUIAnimationImage>(this, "Item Icon");
            AssignedItemGrade = TSComponentEx.FindComponent<Image>(this, "Item Grade Icon");
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            // Each registration here is undone in UnregisterGlobalEvent with the same handler.
            GlobalEvent.Register(GlobalEventType.ITEM_DRAG_OFF, HideItemSlot);
            GlobalEvent<VItem>.Register(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UPGRADE, RefreshLegendary);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent.Unregister(GlobalEventType.ITEM_DRAG_OFF, HideItemSlot);
            GlobalEvent<VItem>.Unregister(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UPGRADE, RefreshLegendary);
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();
            MouseEnterEvent();
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();
            MouseExitEvent();
        }

        public override void OnPointerUpClickLeft()
        {
            base.OnPointerUpClickLeft();
            MouseClickEvent();
        }

        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();
            RightEvent();
        }

        public virtual void MouseClickEvent()
        {
            if (AssignedItemInfo == null)
            {
                return;
            }

            // A shift-click with a normal cursor acts only on bag items. It sells the item when a
            // shop is the left popup; otherwise it throws the item on the ground if dropping is
            // allowed and the item type is droppable.
            if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal
                && Input.GetKey(KeyCode.LeftShift))
            {
                if (AssignedItemInfo.AssingedSlot != ItemAssingedSlots.BagSlot)
                {
                    return;
                }

                if (XStaticBehaiour<UIManager>.Instance.PopupManager.IsLeftShopPopup)
                {
                    Inventory.MouseController.SellItem(AssignedItemInfo);
                }
                else if (UIInventoryHandler.CheckDroppableItem())
                {
                    if (ItemTypeChecker.IsDroppable(AssignedItemData.Type))
                    {
                        UIInventoryHandler.ThrowGroundItem(AssignedItemInfo);
                    }
                }
            }
        }

        public virtual void MouseEnterEvent()
        {
            SpawnItemDetails();
        }

        public virtual void MouseExitEvent()
        {
            DespawnItemDetails();
            DespawnSelectSlotFrame();
        }

        /// <summary>
        /// Subclasses call this first, so the details popup is closed before their own right-click
        /// handling.
        /// </summary>
        public virtual void RightEvent()
        {
            if (CheckAssignItem() == true)
            {
                DespawnItemDetails();
            }
        }

        public void SelectedAlpha()
        {
            // Half alpha marks the drag source. OnSetIconImage and SetGradeSprite restore full
            // alpha.
            AssignedItemIcon.AnimationImage.SetAlpha(0.5f);
            AssignedItemGrade.SetAlpha(0.5f);
            TargetModeIcon = true;
        }

        protected bool CheckAssignItem()
        {
            // An SID of 0 counts as empty even when an item object is assigned.
            if (AssignedItemInfo == null || AssignedItemInfo.SID == 0)
            {
                return false;
            }

            return true;
        }

        protected bool TryEngravingPopupAssigned()
        {
            // These Try...Assigned checks only compare the left popup's name and change nothing.
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName == UIPopupNames.ItemEngraving)
            {
                return true;
            }

            return false;
        }

        protected bool TryBookOfRunesPopupAssigned()
        {
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName == UIPopupNames.BookOfRunes)
            {
                return true;
            }

            return false;
        }

        protected bool TryStoragePopupAssinged()
        {
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName == UIPopupNames.Storage)
            {
                return true;
            }

            return false;
        }

        public void HideItemSlot()
        {
            // Runs on every drag-off event; tiles without the flag keep their images.
            if (TargetModeIcon)
            {
                AssignedItemGrade.SetActive(false);
                AssignedItemIcon.SetActive(false);
                TargetModeIcon = false;
            }
        }

        public void RefreshLegendary(VItem itemInfo)
        {
            if (AssignedItemInfo != null)
            {
                // Compares references, so only the exact item instance that was upgraded redraws
                // its grade frame.
                if (AssignedItemInfo == itemInfo)
                {
                    SetGradeSprite(itemInfo.Grade);
                }
            }
        }

        /// <summary>
        /// Essence assignment draws only an icon. AssignedItemInfo and AssignedItemData keep their
        /// earlier values, and no grade frame is drawn.
        /// </summary>
        public virtual void Assign(EssenceNames essenceName)
        {
            OnAssign();
            SetIconSprite(essenceName.GetSpriteName());
        }

        public virtual void Assign(VItem itemInfo)
        {
            // Info and data are set before OnAssign and RefreshImages because RefreshImages reads
            // both.
            AssignedItemInfo = itemInfo;
            AssignedItemData = JsonDataManager.FindItemDataClone(itemInfo.Name);

            OnAssign();

            RefreshImages();
        }

        public virtual void Unassign()
        {
            // If this tile's item is being dragged, its images stay at half alpha to mark the
            // source. While another item is dragged they are left as they are, and with no drag
            // they are hidden.
            if (Inventory != null)
            {
                if (Inventory.DragTargetItem != null)
                {
                    if (Inventory.DragTargetItem.ItemInfo == AssignedItemInfo)
                    {
                        SelectedAlpha();
                    }
                }
                else
                {
                    AssignedItemIcon.SetActive(false);
                    AssignedItemGrade.SetActive(false);
                }
            }
            else
            {
                AssignedItemIcon.SetActive(false);
                AssignedItemGrade.SetActive(false);
            }

            IsAssigned = false;
            isInclude = false;
            OnUnassign();

            // Closing the details last keeps a popup from staying open for the cleared item.
            DespawnItemDetails();
        }

        protected virtual void OnAssign()
        {
            if (CanvasGroup != null)
            {
                CanvasGroup.alpha = 1;
            }

            // Clearing the flag stops a later drag-off event from hiding the newly assigned icon.
            if (TargetModeIcon)
            {
                TargetModeIcon = false;
            }

            IsAssigned = true;
        }

        protected virtual void OnUnassign()
        {
            AssignedItemInfo = null;
            AssignedItemData = null;
        }

        public virtual void RefreshImages()
        {
            if (AssignedItemInfo != null)
            {
                // Legendary items are drawn with SetSprites from the item's sprite name. Other
                // grades use a single sprite and fall back to the sub-category's default sprite.
                if (AssignedItemInfo.Grade == GradeNames.Legendary)
                {
                    string spriteTextureName = AssignedItemInfo.Name.GetSpriteName();
                    SetIconSprites(spriteTextureName);
                }
                else
                {
                    string spriteName = AssignedItemInfo.Name.GetSpriteName();
                    string defaultSpriteName = AssignedItemData.SubCategory.GetDefaultItemSpirteName();
                    SetIconSprite(spriteName, defaultSpriteName);
                }
                SetGradeSprite(AssignedItemInfo.Grade);
            }
        }

        protected void SetIconSprite(string spriteName)
        {
            AssignedItemIcon.SetSprite(spriteName);
            OnSetIconImage();
        }

        private void SetIconSprites(string textureName)
        {
            AssignedItemIcon.SetSprites(textureName);
            OnSetIconImage();
        }

        private void SetIconSprite(string spriteName, string defaultSpriteName)
        {
            AssignedItemIcon.SetSprite(spriteName, defaultSpriteName);
            OnSetIconImage();
        }

        private void OnSetIconImage()
        {
            // Restores full alpha in case SelectedAlpha dimmed the icon.
            if (AssignedItemIcon.AnimationImage != null)
            {
                AssignedItemIcon.AnimationImage.SetAlpha(1);
            }
            AssignedItemIcon.SetActive(true);
        }

        protected void SetGradeSprite(GradeNames gradeName)
        {
            if (AssignedItemGrade != null)
            {
                AssignedItemGrade.SetSprite(gradeName.GetItemSlotGradeName());
                AssignedItemGrade.SetActive(true);
                AssignedItemGrade.SetAlpha(1);
            }
        }

        [TitleGroup("# Details")]
        public Vector3 DetailsPopupOffset;

        protected UIDetails _details;

        protected UIItemSlotGlobalEventHandler _slotGlobalEventHandler =
            new UIItemSlotGlobalEventHandler();

        protected bool TrySpawnItemDetails()
        {
            // No details are shown while dragging, for empty slots, or when this tile already owns
            // a popup, so repeated hover events never stack popups.
            if (Inventory != null && Inventory.IsDrag == true)
            {
                return false;
            }

            if (CheckAssignItem() == false)
            {
                return false;
            }

            if (_details != null)
            {
                return false;
            }

            return true;
        }

        protected virtual void SpawnItemDetails()
        {
            if (TrySpawnItemDetails() == false)
            {
                return;
            }

            UIDetails newDetails = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(
                UIDetailsNames.InventoryItem);

            if (newDetails != null)
            {
                _details = newDetails;
                // The popup sits at the tile's anchored position plus the configured offset.
                // Comparison mode is passed only when an inventory popup exists and has it turned
                // on.
                Vector3 offset = rectTransform.anchoredPosition3D + DetailsPopupOffset;
                UIInventoryPopup inventory = Inventory;
                (newDetails as UIInventoryItemDetails).Setup(AssignedItemInfo, inventory != null && inventory.IsComparisonMode, offset);
            }
        }

        protected virtual void DespawnItemDetails()
        {
            if (_details != null)
            {
                // Dropping the reference lets the next hover spawn a new popup.
                _details.CloseWithFailure();
                _details = null;
            }
        }
    }
}
