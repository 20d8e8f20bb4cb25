/*
 * Salvage tab content. Setup wires the button group, empties the result list, and registers the
 * child pointer events with the popup manager's select controller. On the next frame it puts
 * gamepad focus on index 1400. It also listens for cursor-refresh events, moving focus and popups
 * between the blacksmith side and the right popup as the cursor enters or leaves salvage mode.
 */
using UnityEngine.Events;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithSalvageContents : UIBlacksmithContents
	{
		public UIBlacksmithSalvageButtonGroup ButtonGroup;

		public UIBlacksmithSalvageResultGroup ResultGroup;

		public BeldeRen.TSUIPointerEvent[] PointerEvents;

		public override void AutoGetComponents()
		{
			ButtonGroup = GetComponentInChildren<UIBlacksmithSalvageButtonGroup>();
			ResultGroup = GetComponentInChildren<UIBlacksmithSalvageResultGroup>();
			PointerEvents = GetComponentsInChildren<BeldeRen.TSUIPointerEvent>();
		}

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();
			BeldeRen.GlobalEvent<CursorStates>.Register(GlobalEventType.GAME_CURSOR_REFRESH, GlobalEventOnChangeActivate);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();
			BeldeRen.GlobalEvent<CursorStates>.Unregister(GlobalEventType.GAME_CURSOR_REFRESH, GlobalEventOnChangeActivate);
		}

		private void GlobalEventOnChangeActivate(CursorStates cursorState)
		{
			if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
			{
				// With a joystick, returning to the Normal cursor while the popup is in deactivate
				// mode focuses 1400, closes the right popup and reactivates the blacksmith popup.
				if (cursorState == CursorStates.Normal && base.Popup.DeactivateMode)
				{
					BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(1400);
					BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup.Deactivate();
					base.Popup.Activate();
				}
			}
			// Entering salvage mode applies for any controller type: the left popup closes, the
			// right popup opens, and focus moves to index 24.
			if (cursorState == CursorStates.Salvage)
			{
				BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup.Deactivate();
				BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup.Activate();
				BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(24);
			}
		}

		public override void Setup(UIBlacksmithPopup popup)
		{
			// base.Setup runs first so Popup is already set when the groups are prepared.
			base.Setup(popup);
			ButtonGroup.Setup();
			ResultGroup.Clear();
			BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.RegisterActivatePointerEvents(PointerEvents);
			// The pad selection is made one frame later, after the pointer events above are
			// registered, and only when a joystick is the current controller.
			CoroutineNextFrame(SelecPadPointer);
		}

		private void SelecPadPointer()
		{
			if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
			{
				BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(1400);
			}
		}
	}
}
