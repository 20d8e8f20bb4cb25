/*
 * Craft button of the runeword crafting panel. A click calls the parent panel's UpgradeRuneword,
 * and Lock and Unlock turn its icon gray or white alongside the base lock state.
 */
using DG.Tweening;
using Rewired;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	/// <summary> 
	/// 장비 제작 버튼 
	/// </summary>
	public class UIBookOfRunesCraftingButton : TSUIPointerEventButton
	{
		public UIBookOfRunesCrafting					Crafting;
		/// <summary>
		/// Set by the crafting panel's Refresh and invoked when a joystick focuses the button, to
		/// show the upgrade details.
		/// </summary>
		private UnityAction						_showDetails;

		public override void AutoGetComponents()
		{
			this.Crafting = this.GetComponentInParent<UIBookOfRunesCrafting>();
		}

		//##============================================================
		#region Callback

		public override void OnPointerEnter()
		{
			base.OnPointerEnter();

			// Details are shown and cleared only under joystick focus, so hovering with a mouse
			// leaves the details panel alone.
			if( Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick ) {
				_showDetails?.Invoke();
			}
			SpawnSelectSlotFrame(UISelectFrameTypes.BlacksmithSalvage);
		}

		public override void OnPointerExit()
		{
			base.OnPointerExit();

			if( Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick ) {
				XStaticBehaiour<UIManager>.Instance.DetailsManager.Clear();
			}
			DespawnSelectSlotFrame();
		}

		public override void OnPointerClickRight()
		{
			base.OnPointerClickRight();
			// With a joystick and an empty item slot, a right click hands focus from the left
			// popup to the right popup.
			if( Crafting.ItemSlot.AssignedItemInfo == null && Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick ) {
				XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup.Deactivate();
				XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup.Activate();
			}
		}
		#endregion

		public void RegisterSpawnDetails(UnityAction unityAction)
		{
            _showDetails = unityAction;
		}

		public override void CallClickEvent()
		{
			this.Crafting.UpgradeRuneword();
		}

		public override void Lock()
		{
			base.Lock();
			this.ButtonIcon.SetColor(TSColors.DarkGray);
		}

		public override void Unlock()
		{
			base.Unlock();
			this.ButtonIcon.SetColor(TSColors.White);
		}
	}
}
