/*
 * Holds the two upgrade item slots, current and upgraded. AutoGetComponents finds them by child
 * name, so those names must match for the fields to be filled.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithUpgradeItemSlotGroup : BeldeRen.XBehaviour
	{
		public UIBlacksmithUpgradeItemSlot CurrentItemSlot;

		public UIBlacksmithUpgradeItemSlot UpgradeItemSlot;

		public override void AutoGetComponents()
		{
			CurrentItemSlot = this.FindComponent<UIBlacksmithUpgradeItemSlot>("Current Item Slot");
			UpgradeItemSlot = this.FindComponent<UIBlacksmithUpgradeItemSlot>("Upgrade Item Slot");
		}
	}
}
