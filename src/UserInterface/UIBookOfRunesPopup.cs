/*
 * Rune book popup that holds the runeword category filter, the runeword list scroll and the
 * contents panel with the crafting area. Open resets the filter to All, sets up the scroll and
 * registers the selectable elements with the select controller. Closing empties the crafting item
 * slot before the base close runs.
 */
using TMPro;
using DG.Tweening;
using Lean.Pool;
using Rewired;
using Rewired.UI.ControlMapper;
using Sirenix.OdinInspector;
using System;
using System.Linq;
using System.Xml.Serialization;
using ObmeRix;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace ObmeRix.UserInterface
{
	/// <summary> 룬의 서 Popup </summary>
	public class UIBookOfRunesPopup : UIPopup
	{
		public UIRunewordCategoryGroup				CategoryGroup;
		public UIBookOfRunesContents					RuneContents;
		public UIBookOfRunesScroll					Scroll;
		/// <summary>
		/// Index of the currently selected entry; the crafting panel's Refresh uses it as the item
		/// slot's left navigation target.
		/// </summary>
		public int										CurrentSelectIndex { get; set; }

		//##============================================================
		#region # Init & Finalize

		public override void AutoGetComponents()
		{
			this.CategoryGroup							= this.GetComponentInChildren<UIRunewordCategoryGroup>(true);
			this.Scroll									= this.GetComponentInChildren<UIBookOfRunesScroll>(true);
			this.RuneContents								= this.GetComponentInChildren<UIBookOfRunesContents>(true);
		}

		#endregion

		//##============================================================
		#region # Commnad

		public override void Open()
		{
			base.Open();

			if( CategoryGroup != null ) {
				CategoryGroup.Refresh(UIFilterTypes.All);
			}

			this.Scroll.Setup();
			this.OpenSelect();

			if( Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick ) {
				XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup.Deactivate();
			}
		}

		public override void Activate()
		{
			base.Activate();

			// On reactivation, the selectable elements are re-registered only while no item sits
			// in the crafting slot.
			if( RuneContents.Crafting.ItemSlot.AssignedItemInfo == null ) {
				this.OpenSelect();
			}
		}

		private void OpenSelect()
		{
			var pointerEvents									= this.GetComponentsInChildren<TSUIPointerEvent>();
			// Gathers the active pointer events under the popup and passes them with index 500 to
			// the select controller.
			XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.RefreshOpen(500, pointerEvents);
		}

		public override void OnClose(bool result)
		{
			this.Clear();
			base.OnClose(result);
		}

		public void Clear()
		{
			RuneContents.Crafting.UnassinedItem();
		}

		#endregion
	}
}
