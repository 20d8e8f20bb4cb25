/*
 * Required-material slot for an upgrade. Its background, item icon, unavailable icon and count
 * text are found by child name, and Refresh takes an item name and count.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithUpgradeRequiredSlot : TSUIPointerEvent
	{
		public XImage Background;

		public XImage ItemIcon;

		public XImage UnavailableIcon;

		public XTextPro CountText;

		public override void AutoGetComponents()
		{
			Background = this.FindComponent<XImage>("Background");
			ItemIcon = this.FindComponent<XImage>("Item Icon");
			UnavailableIcon = this.FindComponent<XImage>("Unavailable Icon");
			CountText = this.FindComponent<XTextPro>("Count Text");
		}

		public void Refresh(ItemNames itemName, int count)
		{
		}
	}
}
