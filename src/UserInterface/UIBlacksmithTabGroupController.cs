/*
 * Tab group for the blacksmith popup. It starts on the Salvage tab, lets the gamepad's previous
 * and next UI buttons cycle tabs on release, and skips tab refreshes whenever the popup's
 * TryTrigger returns true.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithTabGroupController : UITabGroupController
	{
		public UIBlacksmithPopup Popup;

		public override void AutoGetComponents()
		{
			Popup = this.FindFirstParentComponent<UIBlacksmithPopup>();
			Tabs = GetComponentsInChildren<UIBlacksmithTab>();
		}

		public void LogicUpdate()
		{
			// Only joystick input is checked. If both buttons report ButtonUp in the same update,
			// previous wins.
			if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
			{
				if (Singleton<TSInputManager>.Instance.UILowPreviousButton.CheckState(ButtonStates.ButtonUp))
				{
					PreviousTab();
				}
				else if (Singleton<TSInputManager>.Instance.UILowNextButton.CheckState(ButtonStates.ButtonUp))
				{
					NextTab();
				}
			}
		}

		public override void Setup()
		{
			// Assigned before base.Setup so it is already Salvage when the base setup runs.
			CurrentTabType = ToggleSlotTypes.Salvage;
			base.Setup();
		}

		public override void Refresh(ToggleSlotTypes type)
		{
			if (!Popup.TryTrigger())
			{
				base.Refresh(type);
			}
		}

		public override void Activate(ToggleSlotTypes type)
		{
			base.Activate(type);
		}
	}
}
