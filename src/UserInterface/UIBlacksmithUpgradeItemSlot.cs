/*
 * Upgrade item slot that shows an item's icon and grade frame, each looked up by sprite name from
 * the assigned VItem's Name and Grade.
 */
using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithUpgradeItemSlot : TSUIPointerEvent
	{
		public VItem ItemInfo { get; set; }

		public XImage ItemIcon;

		public XImage GradeIcon;

		private UIInventoryItemDetails _itemDetails;

		public override void AutoGetComponents()
		{
			ItemIcon = this.FindComponent<XImage>("Item Icon");
			GradeIcon = this.FindComponent<XImage>("Grade Icon");
		}

		/// <summary>
		/// itemInfo must be non-null, because both icon setters read from it directly.
		/// </summary>
		public void Refresh(VItem itemInfo)
		{
			ItemInfo = itemInfo;
			SetItemIcon();
			SetGradeIcon();
		}

		private void SetItemIcon()
		{
			ItemIcon.SetSprite(TSSpriteEx.GetSpriteName(ItemInfo.Name));
		}

		private void SetGradeIcon()
		{
			GradeIcon.SetSprite(TSSpriteEx.GetItemSlotGradeName(ItemInfo.Grade));
		}

		private void SpawnDeatils()
		{
		}

		private void DespawnDetails()
		{
		}
	}
}
