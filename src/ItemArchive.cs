/*
 * A pickup that, when operated, creates a VItem for ItemName, adds it to the profile inventory and
 * then despawns itself.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;

namespace ObmeRix
{
	public class ItemArchive : MapObject
	{
		public ItemNames ItemName;
		public string ItemNameString;

		public override void AutoSetting()
		{
			if (ItemName != ItemNames.None)
			{
				ItemNameString = ItemName.ToString();
			}
		}

		protected override void OnValidate()
		{
			base.OnValidate();
			// Name is forced to ItemArchive whatever was set in the inspector.
			Name = MapObjectNames.ItemArchive;
			ItemName.ConvertTo(ItemNameString, false);
		}

		public override string GetInteractionString()
		{
			return JsonDataManager.FindStringClone("Pickup");
		}

		public override bool TryOperate(TSCharacter character)
		{
			// An archive with no item set can't be operated, even when the base check passes.
			if (base.TryOperate() && ItemName != ItemNames.None)
			{
				return true;
			}

			return false;
		}

		protected override void OnOperate()
		{
			base.OnOperate();

			AddItem();

			Despawn();
		}

		private void AddItem()
		{
			VItem itemInfo = VItemGenerator.CreateItem(ItemName);
			ProfileInfo.Inventory.AddItem(itemInfo);
		}
	}
}
