/*
 * Shows as many required-material slots as the grade's layout has points. Refresh first hides
 * every slot, then activates the first N in child order.
 */
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithUpgradeRequiredSlotGroup : BeldeRen.XBehaviour
	{
		public UIBlacksmithUpgradeSlotPoints SlotPoints;

		public UIBlacksmithUpgradeRequiredSlot[] Slots;

		public override void AutoGetComponents()
		{
			SlotPoints = GetComponentInChildren<UIBlacksmithUpgradeSlotPoints>();
			Slots = GetComponentsInChildren<UIBlacksmithUpgradeRequiredSlot>();
		}

		public void Refresh(int level, GradeNames GradeName)
		{
			Clear();
			RectTransform[] slotPoints = SlotPoints.GetSlotPoints(GradeName);
			if (slotPoints == null)
			{
				return;
			}
			// Slots must have at least as many entries as the point array. A grade with no layout
			// leaves every slot hidden.
			for (int i = 0; i < slotPoints.Length; i++)
			{
				Slots[i].SetActive(true);
			}
		}

		private void Clear()
		{
			for (int i = 0; i < Slots.Length; i++)
			{
				Slots[i].SetActive(false);
			}
		}
	}
}
