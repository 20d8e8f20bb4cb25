/*
 * A pooled world-map marker that shows either the looping main-quest animation or one static icon
 * sprite chosen from the name. Setup clears both images first, so a reused instance never shows
 * both; Despawn returns it through ResourcesManager.
 */
using Lean.Pool;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIWorldAreaIcon : XBehaviour, IPoolable
	{
		public UIWorldAreaIconNames Name;

		public XImage IconImage;
		public TSUIAnimationImage MainQuestImage;

		public override void AutoGetComponents()
		{
			IconImage = GetComponentInChildren<XImage>();
			MainQuestImage = GetComponentInChildren<TSUIAnimationImage>();
		}

		/// <summary>
		/// The pool callbacks do nothing. Resetting happens in Setup through Clear.
		/// </summary>
		public void OnDespawn()
		{
		}

		public void OnSpawn()
		{
		}

		public void Clear()
		{
			IconImage.SetActive(false);
			MainQuestImage.SetActive(false);
		}

		public void Setup(UIWorldAreaIconNames iconName)
		{
			Clear();
			Name = iconName;

			if (iconName == UIWorldAreaIconNames.MainQuest) {
				MainQuestImage.SetActive(true);
				MainQuestImage.PlayAnimationLoop(MainQuestImage.Sprites);

			} else {
				if (IconImage != null) {
					IconImage.SetActive(true);
					IconImage.SetSprite(iconName.GetSpriteName());
					IconImage.SetNativeSize();
				}
			}
		}

		public void SetupTracking(UIWorldAreaIconNames iconName)
		{
			Setup(iconName);
		}

		public void Despawn()
		{
			ResourcesManager.Despawn(this.gameObject);
		}
	}
}
