/*
 * Item slot of the crafting panel. Dropping a dragged inventory item on it, or right clicking it,
 * sends the global assign or unassign event that the crafting panel handles; the slot itself is
 * not changed here. It also holds the fill line and success animation images that the panel
 * toggles.
 */
using DG.Tweening;
using Lean.Pool;
using Rewired;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;

namespace ObmeRix.UserInterface
{
	/// <summary>
	/// UI 룬의 아이템슬롯
	/// </summary>
	public class UIBookOfRunesItemSlot : UIItemSlotTile
	{
		public Image FillLine;
		public BeldeRen.TSUIAnimationImage TSUIAnimationImage;

		#region # Init &  Finalize

		public override void AutoGetComponents()
		{
			this.FillLine							= TSComponentEx.FindComponent<Image>(this, "Fill Line");
			this.TSUIAnimationImage					= TSComponentEx.FindComponent<BeldeRen.TSUIAnimationImage>(this, "Success VFX Image");
		}

		#endregion

		//##============================================================
		#region # Callback

		public override void OnPointerEnter()
		{
			base.OnPointerEnter();
			SpawnSelectSlotFrame(UISelectFrameTypes.Normal);
		}

		public override void OnPointerUpClickLeft()
		{
			base.OnPointerUpClickLeft();
			// Dropping applies only to non-joystick input; a joystick left release does nothing
			// here.
			switch( Singleton<TSInputManager>.Instance.CurrentControllerType ) {
				case ControllerType.Joystick:
					break;
				default:
					Drop();
					break;
			}
		}
		#endregion

		#region # Command

		private void Drop()
		{
			UIInventoryPopup							invenPopup				= XStaticBehaiour<UIManager>.Instance.PopupManager.InventoryPopup;
			// Acts only while the inventory popup is dragging an item. It sends that item with the
			// assign event, then cancels the drag.
			if( invenPopup == null || !invenPopup.IsDrag || invenPopup.DragTargetItem == null ) {
				return;
			}
			GlobalEvent<VItem>.Send(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_ASSIGNED, invenPopup.DragTargetItem.ItemInfo);
			invenPopup.MouseController.CancelDrag();
		}

		public override void OnPointerClickRight()
		{
			base.OnPointerClickRight();
			// A right click on a filled slot asks for an unassign. On an empty slot with a
			// joystick, it selects index 1 and moves focus to the right popup.
			if( AssignedItemInfo != null ) {
				GlobalEvent.Send(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_UNASSINGED);
				return;
			}

			if( Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick ) {
				XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(1);
				XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup.Deactivate();
				XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup.Activate();
			}
		}
		#endregion
	}
}
