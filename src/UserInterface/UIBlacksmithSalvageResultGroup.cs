/*
 * Lists salvage results as pooled material rows. On each ITEM_SALVAGE event it despawns the
 * current rows and spawns one row per dictionary entry, showing item and count, under its own
 * transform. Clear is also called directly when the salvage panel is set up.
 */
using System.Collections.Generic;
using System.Linq;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithSalvageResultGroup : BeldeRen.XBehaviour
	{
		private List<UIBlacksmithSalvageResultMaterial> materials = new List<UIBlacksmithSalvageResultMaterial>();

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();
			BeldeRen.GlobalEvent<Dictionary<ItemNames, int>>.Register(GlobalEventType.ITEM_SALVAGE, Refresh);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();
			BeldeRen.GlobalEvent<Dictionary<ItemNames, int>>.Unregister(GlobalEventType.ITEM_SALVAGE, Refresh);
		}

		private void Refresh(Dictionary<ItemNames, int> resultMaterials)
		{
			// Rows are cleared even when the new result is invalid, so an empty or invalid event
			// leaves the list empty.
			Clear();
			if (BeldeRen.DataValidator.IsValid(resultMaterials))
			{
				// Keys are copied to an array so entries can be read by index, and the rows follow
				// the dictionary's enumeration order.
				ItemNames[] itemNames = resultMaterials.Keys.ToArray();
				for (int i = 0; i < resultMaterials.Count; i++)
				{
					SpawnMaterial(itemNames[i], resultMaterials[itemNames[i]]);
				}
			}
		}

		public void Clear()
		{
			if (materials.IsValid())
			{
				for (int i = 0; i < materials.Count; i++)
				{
					materials[i].Despawn();
				}
			}
			materials.Clear();
		}

		private void SpawnMaterial(ItemNames itemName, int count)
		{
			// A row that fails to spawn is skipped and not tracked.
			UIBlacksmithSalvageResultMaterial material = ResourcesManager.SpawnPrefab<UIBlacksmithSalvageResultMaterial>("UIBlacksmithSalvageResultMaterial", base.transform);
			if (material != null)
			{
				material.Refresh(itemName, count);
				materials.Add(material);
			}
		}
	}
}
