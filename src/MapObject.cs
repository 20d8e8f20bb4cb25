/*
 * Base class for interactive map objects. It keeps the MapObjectNames value paired with a string
 * form. Its OnOperate broadcasts PLAYER_CHARACTER_OPERATE_MAP_OBJECT with Name, so listeners can
 * tell which object was used.
 */
using BeldeRen;

namespace ObmeRix
{
	public class MapObject : InteractionObject
	{
		public bool ActivateOnlyOnce = true;

		public MapObjectNames Name;
		public string NameString;

		public override InteractionObjectTypes Type => InteractionObjectTypes.MapObject;

		public override void AutoSetting()
		{
			if (Name != MapObjectNames.None)
			{
				NameString = Name.ToString();
			}
		}

		public override void AutoNaming()
		{
			switch (Name)
			{
			}
		}

		protected override void OnValidate()
		{
			base.OnValidate();
			Name.ConvertTo(NameString, false);
		}

        protected override void OnEnabled()
        {
            base.OnEnabled();
			if (NameString == "Interact")
			{
				NameString = string.Empty;
			}
		}

        public override bool DetermineActivate()
		{
			// With ActivateOnlyOnce false this returns false whatever the base decides; only when
			// it is true does the base result apply.
			if (ActivateOnlyOnce)
			{
				if (base.DetermineActivate())
				{
					return true;
				}
			}

			return false;
		}

		protected bool DetermineHaveQuestItem(ItemNames itemName)
		{
			// True when the profile inventory holds at least one item of that name.
			if (ProfileInfo.Inventory.Contains(itemName))
			{
				return true;
			}

			return false;
		}

		protected override void OnOperate()
		{
			base.OnOperate();
			GlobalEvent<MapObjectNames>.Send(GlobalEventType.PLAYER_CHARACTER_OPERATE_MAP_OBJECT, Name);
		}
	}
}
