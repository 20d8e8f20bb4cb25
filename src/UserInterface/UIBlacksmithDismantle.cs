/*
 * Drives the blacksmith dismantle controls, a dismantle-all button and a single dismantle button.
 * Hovering either one shows a default tooltip placed at that button plus DetailsOffset. Releasing
 * either one defers to the popup's TryTrigger, and the single button can also switch the cursor
 * into salvage mode. A global cursor-refresh event keeps the deactivating overlay in step with the
 * cursor state. Only one tooltip is tracked at a time, in _details, and it is closed on pointer
 * exit or when salvage mode starts.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithDismantle : BeldeRen.XBehaviour
	{
		public UIBlacksmithPopup Popup;

		public XButton AllDismantleButton;

		public XButton DismantleButton;

		public XImage DeactivatingImage;

		public Vector3 DetailsOffset;

		/// <summary>
		/// The tooltip currently shown. While it is non-null, no new tooltip is spawned until
		/// DespawnItemDetails clears it.
		/// </summary>
		private UIDefaultDetails _details;

		public override void AutoGetComponents()
		{
			Popup = this.FindFirstParentComponent<UIBlacksmithPopup>();
			AllDismantleButton = this.FindComponent<XButton>("All Dismantle Button");
			DismantleButton = this.FindComponent<XButton>("Dismantle Button");
			DeactivatingImage = this.FindComponent<XImage>("Deactivating Image");
		}

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();
			GlobalEvent<CursorStates>.Register(GlobalEventType.GAME_CURSOR_REFRESH, RefreshImage);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();
			GlobalEvent<CursorStates>.Unregister(GlobalEventType.GAME_CURSOR_REFRESH, RefreshImage);
		}

		protected void Awake()
		{
			// Callbacks are wired once here, so the button fields must already be assigned when
			// Awake runs.
			RegisterButton();
		}

		private void RegisterButton()
		{
			AllDismantleButton.RegisterOnClickUpCallback(AllDismantleButtonEvent);
			AllDismantleButton.RegisterOnEnterCallback(SpawnDetailsAllDismantle);
			AllDismantleButton.RegisterOnExitCallback(DespawnItemDetails);
			DismantleButton.RegisterOnClickUpCallback(DismantleButtonEvent);
			DismantleButton.RegisterOnEnterCallback(SpawnDetailsDismantle);
			DismantleButton.RegisterOnExitCallback(DespawnItemDetails);
		}

		public void Setup()
		{
			DeactivatingImage.SetActive(false);
		}

		/// <summary>
		/// Cursor states other than Normal and Salvage leave the overlay as it is.
		/// </summary>
		private void RefreshImage(CursorStates state)
		{
			if (state == CursorStates.Normal)
			{
				DeactivatingImage.SetActive(false);
			}
			else if (state == CursorStates.Salvage)
			{
				DeactivatingImage.SetActive(true);
			}
		}

		public void AllDismantleButtonEvent()
		{
			Popup.TryTrigger();
		}

		public void DismantleButtonEvent()
		{
			// The method continues only when TryTrigger returns false. It closes the tooltip first
			// and enters salvage mode only from the Normal cursor, so clicking again while already
			// salvaging changes nothing.
			if (!Popup.TryTrigger())
			{
				DespawnItemDetails();
				if (Singleton<CursorManager>.Instance.CursorState == CursorStates.Normal)
				{
					Singleton<CursorManager>.Instance.SetCursor(CursorStates.Salvage);
					DeactivatingImage.SetActive(true);
				}
			}
		}

		private void SpawnDetailsAllDismantle()
		{
			// Returns when TryTrigger is true or a tooltip is already open, so repeated enter
			// events never stack tooltips.
			if (Popup.TryTrigger() || !(_details == null))
			{
				return;
			}
			UIDetails spawnedDetails = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.Default);
			if (spawnedDetails != null)
			{
				// A spawned object of another details type leaves _details null, so nothing is set
				// up or positioned.
				_details = spawnedDetails as UIDefaultDetails;
				if (_details != null)
				{
					// For example, a button at (100, 40, 0) with DetailsOffset (0, 60, 0) places
					// the tooltip at (100, 100, 0).
					Vector3 anchoredPosition3D = AllDismantleButton.anchoredPosition3D + DetailsOffset;
					_details.Setup(DetailsStringNames.AllDismantle);
					_details.anchoredPosition3D = anchoredPosition3D;
				}
			}
		}

		private void SpawnDetailsDismantle()
		{
			if (Popup.TryTrigger() || !(_details == null))
			{
				return;
			}
			UIDetails spawnedDetails = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.Default);
			if (spawnedDetails != null)
			{
				_details = spawnedDetails as UIDefaultDetails;
				if (_details != null)
				{
					Vector3 anchoredPosition3D = DismantleButton.anchoredPosition3D + DetailsOffset;
					_details.Setup(DetailsStringNames.Dismantle);
					_details.anchoredPosition3D = anchoredPosition3D;
				}
			}
		}

		protected void DespawnItemDetails()
		{
			if (_details != null)
			{
				// The field is cleared so the next hover can spawn a fresh tooltip.
				_details.CloseWithFailure();
				_details = null;
			}
		}
	}
}
