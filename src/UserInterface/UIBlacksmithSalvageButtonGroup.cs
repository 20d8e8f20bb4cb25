/*
 * Groups the salvage grade buttons and the inventory button, giving them gamepad selection indices
 * and wiring their clicks. AutoSetting builds a vertical chain of grade buttons with the inventory
 * button to their right. Setup hooks each grade button to ClickTypeButton and makes the inventory
 * button switch the cursor to salvage mode.
 */
using BeldeRen;
using UnityEngine.Events;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithSalvageButtonGroup : BeldeRen.XBehaviour
	{
		public UIBlacksmithSalvageItemGradeButton[] GradeButtons;

		public UIBlacksmithSalvageInventoryButton InventoryButton;

		public override void AutoGetComponents()
		{
			GradeButtons = GetComponentsInChildren<UIBlacksmithSalvageItemGradeButton>();
			InventoryButton = GetComponentInChildren<UIBlacksmithSalvageInventoryButton>();
		}

		public override void AutoSetting()
		{
			// Grade buttons take consecutive indices from 1400 in child order. With three buttons
			// they get 1400, 1401 and 1402; the first has no up link, the last has no down link,
			// and each links right to 1410, the inventory button, whose left link returns to 1400.
			int selectIndex = 1400;
			for (int i = 0; i < GradeButtons.Length; i++)
			{
				GradeButtons[i].SelectIndex = selectIndex;
				if (i > 0)
				{
					GradeButtons[i].SelectUpIndex = selectIndex - 1;
				}
				if (i < GradeButtons.Length - 1)
				{
					GradeButtons[i].SelectDownIndex = selectIndex + 1;
				}
				GradeButtons[i].SelectRightIndex = 1410;
				selectIndex++;
			}
			InventoryButton.SelectIndex = 1410;
			InventoryButton.SelectLeftIndex = 1400;
		}

		public void Setup()
		{
			if (GradeButtons.IsValid())
			{
				for (int i = 0; i < GradeButtons.Length; i++)
				{
					GradeButtons[i].RegisterOnTotalInputClickCallBack(ClickTypeButton);
				}
			}
			if (InventoryButton != null)
			{
				// Earlier click-up callbacks are removed before registering, so repeated Setup
				// calls leave a single handler.
				InventoryButton.UnregisterOnClickUpCallback();
				InventoryButton.RegisterOnClickUpCallback(ClickInventoryButton);
			}
		}

		private void ClickTypeButton(ItemSalvageTypes type)
		{
		}

		private void ClickInventoryButton()
		{
			Singleton<CursorManager>.Instance.SetCursor(CursorStates.Salvage);
		}
	}
}
