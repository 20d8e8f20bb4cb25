/*
 * Runs the runeword crafting panel. Refresh loads a runeword, shows its required-rune group, price
 * and upgrade preview, and locks or unlocks the craft button by the handler's CheckCrafting
 * result. An item arrives through the ITEM_BOOKOFRUNES_ITEM_ASSIGNED global event, passes
 * TryAssign's grade and sub-category checks, and fills the item slot; the unassign event empties
 * it again. UpgradeRuneword, called by the craft button, spends the price, upgrades the assigned
 * item, reloads the panel and broadcasts ITEM_BOOKOFRUNES_ITEM_UPGRADE. Refresh must run before an
 * item is assigned, since TryAssign and Assign read the stored runeword.
 */
using DG.Tweening;
using Rewired;
using System;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace ObmeRix.UserInterface
{
	/// <summary> 
	/// 장비 제작 화면   
	/// </summary>
	public class UIBookOfRunesCrafting : XBehaviour
	{
		public UIBookOfRunesPopup					Popup;
		public UIBookOfRunesRequiredRuneGroup[]		RuneGroups;
		public UIBookOfRunesCraftingButton			CraftingButton;
		public UILocalizedText						PriceText;
		public RectTransform							RequiredRuneRect;
		public UIBookOfRunesItemSlot					ItemSlot;
		public UIBookOfRunesUpgradeItemSlot			UpgradeItemSlot;

		/// <summary>
		/// The runeword set by Refresh; every check, price and upgrade in this panel reads it.
		/// </summary>
		private RunewordData						_runewordData;
		/// <summary>
		/// Shared crafting check; its CheckCrafting result decides whether the upgrade slot is
		/// active, the button is unlocked and the item slot's fill line shows.
		/// </summary>
		private UIBookOfRunesHandler				_handler						= new UIBookOfRunesHandler();

		private VProfile								ProfileInfo => GameApp.GetSelectedProfile();

		#region # Init & Finalize

		public override void AutoGetComponents()
		{
			this.RequiredRuneRect					= TSComponentEx.FindComponent<RectTransform>(this, "#Left/#Required Runes");
			this.ItemSlot							= TSComponentEx.FindComponent<UIBookOfRunesItemSlot>(this, "#Left/Item Slot Tile");
			this.PriceText							= TSComponentEx.FindComponent<UILocalizedText>(this, "#Right/Craft Price Text");
			this.Popup							= this.GetComponentInParent<UIBookOfRunesPopup>();
			this.UpgradeItemSlot					= this.GetComponentInChildren<UIBookOfRunesUpgradeItemSlot>();
			this.CraftingButton					= this.GetComponentInChildren<UIBookOfRunesCraftingButton>();
			this.RuneGroups						= this.GetComponentsInChildren<UIBookOfRunesRequiredRuneGroup>();
		}

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();
			// Each handler registered here is removed in UnregisterGlobalEvent with the same event
			// type and delegate, so the two lists must stay in step.
			GlobalEvent<VItem>.Register(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_ASSIGNED, this.OnAssignedItemInBookOfRunes);
			GlobalEvent.Register(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UNASSINGED, this.OnUnassignedItemInBookOfRunes);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();
			GlobalEvent<VItem>.Unregister(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_ASSIGNED, this.OnAssignedItemInBookOfRunes);
			GlobalEvent.Unregister(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UNASSINGED, this.OnUnassignedItemInBookOfRunes);
		}

		#endregion

		#region # Event
		private void OnAssignedItemInBookOfRunes(VItem itemInfo)
		{
			if( this.TryAssign(itemInfo) ) {
				Assign(itemInfo);
			}
		}

		private void OnUnassignedItemInBookOfRunes()
		{
			this.UnassinedItem();
		}

		#endregion

		#region # Command

		/// <summary>
		/// Empties both slots, hides the fill line and locks the button; it runs on the unassign
		/// event, inside Refresh, after an upgrade and when the popup closes.
		/// </summary>
		public void UnassinedItem()
		{
			ItemSlot.Unassign();
			TSComponentEx.SetActive(ItemSlot.FillLine, false);
			UpgradeItemSlot.Unassign();
			CraftingButton.Lock();
		}

		/// <summary>
		/// Rejects Normal and Legendary items first. Then, when the runeword names a sub-category
		/// other than None, it rejects any item whose data has a different sub-category. Each
		/// rejection spawns a soliloquy message and returns false, leaving the slots as they were.
		/// </summary>
		private bool TryAssign(VItem itemInfo)
		{
			var itemGrade									= itemInfo.Grade;
			if( itemGrade == GradeNames.Normal || itemGrade == GradeNames.Legendary ) {
				XStaticBehaiour<UIManager>.Instance.SpawnSoliloquy(SoliloquyTypes.OnlytRunewordGrade);
				return false;
			}

			if( _runewordData.IsValid() ) {
				if( _runewordData.SubCategory != SubCategoryTypes.None ) {
					var itemData							= JsonDataManager.FindItemDataClone(itemInfo.Name);
					if( _runewordData.SubCategory != itemData.SubCategory ) {
						XStaticBehaiour<UIManager>.Instance.SpawnSoliloquy(SoliloquyTypes.NotUseRunewordEuipmentType);
						return false;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Fills the item slot and builds the upgrade preview for the current runeword. The item
		/// slot's fill line shows only when CheckCrafting passes.
		/// </summary>
		private void Assign(VItem itemInfo)
		{
			ItemSlot.Assign(itemInfo);
			this.FillActivateLine();

			UpgradeItemSlot.CreateAndAssign(_runewordData.Name, itemInfo);
			var activate									= _handler.CheckCrafting(_runewordData);
            TSComponentEx.SetActive(ItemSlot.FillLine, activate);

			// With a joystick, focus moves to the left popup and to select index 800, which Awake
			// gives to the craft button.
			if( Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick ) {
				XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup.Activate();
				XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup.Deactivate();
				XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(800);
			}
			CraftingButton.Unlock();
		}

		/// <summary>
		/// Fills only the first group with Activate set. RefreshRequiredRuneState clears every
		/// group and sets up at most one, so at most one group is active.
		/// </summary>
		private void FillActivateLine()
		{
			if( RuneGroups.IsValid() ) {
				for( int i = 0; i < RuneGroups.Length; i++ ) {
					if( RuneGroups[i].Activate ) {
						RuneGroups[i].FillLine();
						return;
					}
				}
			}
		}

		/// <summary>
		/// Links joystick navigation between the item slot (index 799) and the craft button (index
		/// 800). Moving right from the slot reaches the button, and moving left from the button
		/// returns to the slot.
		/// </summary>
		protected void Awake()
		{
			this.ItemSlot.SelectIndex						= 799;
			this.ItemSlot.SelectRightIndex					= 800;
			this.CraftingButton.SelectIndex				= 800;
			this.CraftingButton.SelectLeftIndex			= this.ItemSlot.SelectIndex;
		}

		public void Refresh(RunewordData runewordData)
		{
			this._runewordData								= runewordData;
			ItemSlot.TSUIAnimationImage.SetActive(false);
			this.UnassinedItem();
			// Moving left from the item slot returns to whichever entry the popup last recorded as
			// selected.
			ItemSlot.SelectLeftIndex = Popup.CurrentSelectIndex;
			if( this._runewordData.IsValid() ) {
				// CheckCrafting decides whether the upgrade slot is active and whether the button
				// is unlocked.
				if( this._handler.CheckCrafting(runewordData) ) {
					this.UpgradeItemSlot.Actiavte();
					this.CraftingButton.Unlock();
				} else {
					this.UpgradeItemSlot.Deactiavte();
					this.CraftingButton.Lock();
				}
				this.RefreshRequiredRuneState();
				this.SetPriceText();
				// The button gets the upgrade slot's SpawnDetails, so the upgrade details show
				// when a joystick focuses the button.
				CraftingButton.RegisterSpawnDetails(UpgradeItemSlot.SpawnDetails);
            }
		}

		/// <summary>
		/// Writes the price as a digit string, then colours it white when TryUse on the profile
		/// currency returns true for the runeword's currency and price, and red otherwise. Nothing
		/// happens when PriceText is missing.
		/// </summary>
		private void SetPriceText()
		{
			if( PriceText != null ) {
				PriceText.SetText(ValueStringEx.GetDigitString(_runewordData.Price));
				if( ProfileInfo.Currency.TryUse(_runewordData.Currency, _runewordData.Price) ) {
					PriceText.SetTextColor(TSColors.White);
                } else {
					PriceText.SetTextColor(TSColors.Red);
                }
            }
		}

		private void RefreshRequiredRuneState()
		{
			this.ClearRune();
			if( !_runewordData.IsValid() ) {
				return;
			}
			// The rune count picks the group: 3 runes use group 0, 4 use group 1 and 5 use group
			// 2. Any other count leaves every group hidden after ClearRune.
			switch( _runewordData.CombinationRunes.Length ) {
				case 3:
					this.RuneGroups[0].Setup(_runewordData.Name);
					break;
				case 4:
					this.RuneGroups[1].Setup(_runewordData.Name);
					break;
				case 5:
					this.RuneGroups[2].Setup(_runewordData.Name);
					break;
			}
		}

		private void ClearRune()
		{
			if( RuneGroups.IsValid() ) {
				for( int i = 0; i < RuneGroups.Length; i++ ) {
					// Alpha 0 hides the group without deactivating it, and clearing Activate keeps
					// FillActivateLine from choosing it.
					RuneGroups[i].CanvasGroup.alpha = 0f;
					RuneGroups[i].Activate = false;
				}
			}
		}

		/// <summary>
		/// Does nothing without an assigned item or when CheckCrafting fails. Otherwise it spends
		/// the price before touching the item.
		/// </summary>
		public void UpgradeRuneword()
		{
			if( ItemSlot.AssignedItemInfo == null ) {
				return;
			}

			if( this._handler.CheckCrafting(_runewordData) ) {
				ProfileInfo.Currency.Use(_runewordData.Currency, _runewordData.Price);
				// An equipped item's data is removed from the character before the upgrade and
				// applied again afterwards, so the character carries the upgraded values.
				if( ItemSlot.AssignedItemInfo.AssingedSlot == ItemAssingedSlots.EquipmentSlot ) {
					ProfileInfo.Inventory.UnapplyItemDataToCharacter(ItemSlot.AssignedItemInfo);
				}

				ItemSlot.AssignedItemInfo.UpgradeRuneword(_runewordData.Name);
				VItem								itemInfo;

				// Only a worn item gives its stats; a bag item gets them when it is equipped.
				switch( ItemSlot.AssignedItemInfo.AssingedSlot ) {
					case ItemAssingedSlots.EquipmentSlot:
						ProfileInfo.Inventory.ApplyItemDataToCharacter(ItemSlot.AssignedItemInfo);
						break;
				}
				// Held in a local before UnassinedItem and Refresh reset the slots, then used for
				// the crafting message and the upgrade event.
				itemInfo							= ItemSlot.AssignedItemInfo;
				this.UnassinedItem();
				this.Refresh(_runewordData);
				this.ChangeEquipmentTab();
				ItemSlot.TSUIAnimationImage.SetActive(true);
				ItemSlot.TSUIAnimationImage.PlayOnlyOneCoroutine();
                ResourcesManager.SpawnCraftingItemMessage(itemInfo);
				GlobalEvent<VItem>.Send(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UPGRADE, itemInfo);
			}
		}

		private void ChangeEquipmentTab()
		{
			// Switches the bag to its Equipment tab only when the right popup is an inventory
			// popup; a missing or other right popup is left alone.
			var rightPopup							= XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup;

			if( rightPopup == null ) {
				return;
			}

			var invenPopup							= rightPopup as UIInventoryPopup;
			if( invenPopup != null ) {
				invenPopup.Bag.ChangeTab(ToggleSlotTypes.Equipment);
			}
		}
		#endregion
	}
}
