/*
 * Blacksmith tab that swaps its icon sprite according to pointer and activation state. The sprite
 * name comes from one of four format strings, filled with the tab's Type and lowercased.
 * Activating the tab also asks the popup to spawn the matching contents when a left popup exists.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithTab : UITab
	{
		public UIBlacksmithPopup Popup;

		/// <summary>
		/// Each pattern takes the tab Type in {0}. For example, Type Salvage with CLICK gives
		/// ui_craft_tap_salvage_click after ToLower.
		/// </summary>
		private const string MOUSEOVER = "ui_craft_tap_{0}_mouseover";

		private const string CLICK = "ui_craft_tap_{0}_click";

		private const string ACTIVATE = "ui_craft_tap_{0}";

		private const string DEACTIVATE = "ui_craft_tap_{0}_off";

		public override void AutoGetComponents()
		{
			TabGroupController = base.transform.parent.GetComponent<UIBlacksmithTabGroupController>();
			Popup = this.FindFirstParentComponent<UIBlacksmithPopup>();
		}

		public override void OnPointerDownClickLeft()
		{
			base.OnPointerDownClickLeft();
			RefreshTabIcon(CLICK);
		}

		public override void OnPointerUpClickLeft()
		{
			base.OnPointerUpClickLeft();
			RefreshTabIcon(ACTIVATE);
		}

		public override void OnPointerEnter()
		{
			base.OnPointerEnter();
			RefreshTabIcon(MOUSEOVER);
		}

		public override void OnPointerExit()
		{
			base.OnPointerExit();
			// On exit, the icon falls back to the active or off sprite depending on whether the
			// tab is active.
			if (_activate)
			{
				RefreshTabIcon(ACTIVATE);
			}
			else
			{
				RefreshTabIcon(DEACTIVATE);
			}
		}

		public override void Activate()
		{
			base.Activate();
			if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup != null)
			{
				Popup.SpawnContents(Type);
			}
			RefreshTabIcon(ACTIVATE);
		}

		public override void Deactivate()
		{
			base.Deactivate();
			RefreshTabIcon(DEACTIVATE);
		}

		private void RefreshTabIcon(string typeString)
		{
			// Icons change only while the cursor is Normal, so in salvage mode the icon keeps
			// whatever sprite it already had.
			if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal)
			{
				string path = string.Format(typeString, Type);
				TSImageEx.SetSprite(TagIcon, ObmeRix.Resource.ResourcesManager.LoadSprite(path.ToLower()));
			}
		}
	}
}
