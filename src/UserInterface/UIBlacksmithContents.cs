/*
 * Base for pooled blacksmith content panels. Setup stores the owning popup first and then calls
 * the overridable RegisterHandler hook, so subclasses already have Popup set inside it. Despawn
 * hands the object back through ResourcesManager.
 */
using Lean.Pool;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithContents : BeldeRen.XBehaviour, IPoolable
	{
		public UIBlacksmithPopup Popup { get; set; }

		public virtual void Setup(UIBlacksmithPopup popup)
		{
			Popup = popup;
			RegisterHandler();
		}

		public virtual void LogicUpdate()
		{
		}

		public virtual void RegisterHandler()
		{
		}

		public virtual void DeactivatePopup()
		{
		}

		public virtual void Despawn()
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
