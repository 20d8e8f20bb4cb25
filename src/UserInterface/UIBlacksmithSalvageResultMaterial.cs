/*
 * Pooled row showing one salvage material as a localized name and a count. Refresh stores both
 * values and rewrites the text, and Despawn hands the row back through ResourcesManager.
 */
using Lean.Pool;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithSalvageResultMaterial : BeldeRen.XBehaviour, IPoolable
	{
		public ItemNames Name { get; set; }

		public int Count { get; set; }

		public XTextPro NameText;

		public override void AutoGetComponents()
		{
			NameText = GetComponentInChildren<XTextPro>();
		}

		public void Refresh(ItemNames itemName, int count)
		{
			Name = itemName;
			Count = count;
			SetNameText();
		}

		private void SetNameText()
		{
			// For example, a count of 3 gives the localized name followed by " x 3".
			string text = string.Format("{0} x {1}", StringGetter.GetString(Name), Count);
			NameText.SetText(text);
		}

		public void Despawn()
		{
			ResourcesManager.Despawn(base.gameObject);
		}

		public void OnDespawn()
		{
		}

		public void OnSpawn()
		{
		}
	}
}
