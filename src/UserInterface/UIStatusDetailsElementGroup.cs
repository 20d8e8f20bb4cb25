/*
 * Runs the inventory's status details panel: it shows or hides the #Rect child and numbers every
 * pointer element inside it for pad navigation. Clicks from the status button toggle the panel,
 * but only while no left popup is open, and the panel starts hidden. Show resets the scroll, shows
 * the panel, renumbers the elements, collapses every category and locks popup cancelling. Hide
 * hides the panel, sends joystick selection back to the bag's equipment or rune tab, and unlocks
 * cancelling on the next frame.
 */
using Rewired;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIStatusDetailsElementGroup : XBehaviour
	{
		public UIInventoryPopup Popup;
		public TSUIPointerEvent[] DetailsElements;
		public UIStatusDetailsCategory[] Catogroies;
		public Transform Rect;

		public int DetailsIndex;
		public XScroll Scroll;
		public Vector3 DetailsOffset;
		public bool IsOpen { get; private set; }

		public override void AutoGetComponents()
		{
			Rect = this.FindComponent<Transform>("#Rect");
			Popup = GetComponentInParent<UIInventoryPopup>();
			Scroll = GetComponentInChildren<XScroll>();
			Catogroies = GetComponentsInChildren<UIStatusDetailsCategory>();
		}

		#region MonoBehaviour

		protected override void OnStart()
		{
			base.OnStart();
			Hide();
		}
		#endregion MonoBehaviour

		public void ClickButtonEvent()
		{
			if (UIPopupNames.None != UIManager.Instance.PopupManager.LeftPopupName)
			{
				return;
			}

			if (IsOpen)
			{
				Hide();
			}
			else
			{
				Show();
			}
		}

		private void Show()
		{
			Scroll.SetValue(1);
			Rect.gameObject.SetActive(true);
			IsOpen = true;

			// Renumbering runs before the categories close, and each Close schedules another
			// renumber for the next frame.
			ResigeterEventPoint();

			for (int i = 0; i < Catogroies.Length; i++)
			{
				Catogroies[i].Close();
			}

			CoroutineNextFrame(WaitSelectPadIndex);

			UIManager.Instance.PopupManager.IsLockCancelPopup = true;
		}

		private void WaitSelectPadIndex()
		{
			if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick)
			{
				// 300 is the index ResigeterEventPoint gives the first element, so the pad starts
				// on the top row.
				UIManager.Instance.PopupManager.SelectController.Select(300);
			}
		}

		public void Hide()
		{
			Rect.gameObject.SetActive(false);
			IsOpen = false;

			if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick)
			{
				if (Popup.Bag.TabGroup.CurrentTabType == ToggleSlotTypes.Equipment)
				{
					// 장비 탭 선택
					UIManager.Instance.PopupManager.SelectController.Select(24);
				}
				else if (Popup.Bag.TabGroup.CurrentTabType == ToggleSlotTypes.Rune)
				{
					// 룬 탭 선택
					UIManager.Instance.PopupManager.SelectController.Select(64);
				}
			}

			CoroutineNextFrame(WaitLockCancel);
		}

		private void WaitLockCancel()
		{
			UIManager.Instance.PopupManager.IsLockCancelPopup = false;
		}

		public void ResigeterEventPoint()
		{
			// Indices start at 300 and follow hierarchy order. Each element's up and down point to
			// its neighbours, while the first element's up and the last element's down are 0. For
			// example, three elements get indices 300, 301 and 302, with up set to 0, 300, 301 and
			// down set to 301, 302, 0.
			DetailsElements = GetComponentsInChildren<TSUIPointerEvent>();

			int count = 300;
			for (int i = 0; i < DetailsElements.Length; i++)
			{
				DetailsElements[i].SelectIndex = count;

				if (i != 0)
				{
					DetailsElements[i].SelectUpIndex = count - 1;
				}
				else
				{
					DetailsElements[i].SelectUpIndex = 0;
				}

				if (i != DetailsElements.Length - 1)
				{
					DetailsElements[i].SelectDownIndex = count + 1;
				}
				else
				{
					DetailsElements[i].SelectDownIndex = 0;
				}

				UIManager.Instance.PopupManager.SelectController.RefreshActivatePointerEvent(DetailsElements[i]);

				count++;
			}
		}
	}
}
