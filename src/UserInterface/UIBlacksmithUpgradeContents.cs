/*
 * Upgrade tab content holding the current and upgrade item slots, the required-material slot group
 * and a texture mask. Assign and Unassign only store or clear AssignedItemInfo; neither refreshes
 * any slot.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithUpgradeContents : UIBlacksmithContents
	{
		public RectTransform TextureMask;

		public UIBlacksmithUpgradeItemSlotGroup ItemSlotGroup;

		public UIBlacksmithUpgradeRequiredSlotGroup SlotGroup;

		public VItem AssignedItemInfo { get; set; }

		public override void AutoGetComponents()
		{
			ItemSlotGroup = GetComponentInChildren<UIBlacksmithUpgradeItemSlotGroup>();
			SlotGroup = GetComponentInChildren<UIBlacksmithUpgradeRequiredSlotGroup>();
		}

		public void Assign(VItem itemInfo)
		{
			AssignedItemInfo = itemInfo;
		}

		public void Unassign()
		{
			AssignedItemInfo = null;
		}
	}
}
