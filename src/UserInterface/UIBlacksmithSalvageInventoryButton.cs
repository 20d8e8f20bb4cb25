/*
 * Inventory button on the salvage panel. It shows the BlacksmithSalvage select frame around itself
 * while the pointer is over it and removes the frame on exit; its click overrides only call
 * through to XButton.
 */
namespace ObmeRix.UserInterface
{
	public class UIBlacksmithSalvageInventoryButton : XButton
	{
		public override void OnPointerEnter()
		{
			base.OnPointerEnter();
			SpawnSelectSlotFrame(UISelectFrameTypes.BlacksmithSalvage, base.transform);
		}

		public override void OnPointerExit()
		{
			base.OnPointerExit();
			DespawnSelectSlotFrame();
		}

		public override void OnPointerDownClickLeft()
		{
			base.OnPointerDownClickLeft();
		}

		public override void OnPointerClickRight()
		{
			base.OnPointerClickRight();
		}
	}
}
