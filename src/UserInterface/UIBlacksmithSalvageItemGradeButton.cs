/*
 * Grade button for salvage. It reports its SalvageType to a single registered callback on
 * left-click release, or on right-click when a joystick is the current controller, and shows the
 * salvage select frame while hovered.
 */
using System;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithSalvageItemGradeButton : XButton
	{
		public ItemSalvageTypes SalvageType;

		private Action<ItemSalvageTypes> _clickAction;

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

		public override void OnPointerUpClickLeft()
		{
			base.OnPointerUpClickLeft();
			ClickEvent();
		}

		public override void OnPointerClickRight()
		{
			base.OnPointerClickRight();
			if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
			{
				ClickEvent();
			}
		}

		public void ClickEvent()
		{
			// When no callback is registered, a click does nothing.
			if (_clickAction != null)
			{
				_clickAction(SalvageType);
			}
		}

		public void RegisterOnTotalInputClickCallBack(Action<ItemSalvageTypes> action)
		{
			// Replaces any earlier callback, so only the last one registered is called.
			_clickAction = action;
		}
	}
}
