/*
 * World map area buttons. The first click on an area selects it; a second click on the same
 * selected area animates the player icon toward it. Only the profile's next area can be travelled
 * to, and any other area shows a soliloquy instead. While the icon moves, the popup's
 * IsMovingPlayer flag blocks clicks, and partway through the animation the profile moves to the
 * next stage and MOVE_TO_STAGE is sent. Setup places the player icon at the current area and
 * builds gamepad select indices from 2000 up to the next area.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIWorldMapButtonGroup : XBehaviour
	{
		public UIWorldMapPopup Popup;

		public UIWorldContents WorldContents;

		public UIWorldMapButton[] AreaPoints;

		public UIWorldPlayerXImage PlayerIcon;

		public Vector3 OffsetPlayerIcon;

		public Vector3 ShortcutOffset;

		public UIShortcutElement TravelShortcutElement;

		/// <summary>
		/// Non-null once travel has started, so any further travel request is ignored; Setup resets
		/// it to null.
		/// </summary>
		private Coroutine _moveCoroutine;

		/// <summary>
		/// Read fresh from the selected profile on every access.
		/// </summary>
		private VProfile ProfileInfo
		{
			get
			{
				return GameApp.GetSelectedProfile();
			}
		}

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();
			GlobalEvent<AreaNames>.Register(GlobalEventType.GAME_POPUP_WORLDMAP_BUTTON_CLICK, ClickEvent);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();
			GlobalEvent<AreaNames>.Unregister(GlobalEventType.GAME_POPUP_WORLDMAP_BUTTON_CLICK, ClickEvent);
		}

		public override void AutoGetComponents()
		{
			Popup = GetComponentInParent<UIWorldMapPopup>();
			WorldContents = GetComponentInParent<UIWorldContents>();
			AreaPoints = GetComponentsInChildren<UIWorldMapButton>();
			TravelShortcutElement = GetComponentInChildren<UIShortcutElement>();
			PlayerIcon = GetComponentInChildren<UIWorldPlayerXImage>();
		}

		public void ClickEvent(AreaNames areaName)
		{
			// While the icon is moving, clicks are ignored entirely, including the click sound.
			if (Popup.IsMovingPlayer)
			{
				return;
			}
			SingletonMonoBehaviour<ObmeRix.Audio.AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Click_Button);
			UIWorldMapButton button = GetButton(areaName);
			if (button != null)
			{
				// A first click on an area selects it and fills the area card; a click on the
				// already selected area starts travel.
				if (!button.IsSelect)
				{
					button.Select();
					Popup.AreaCard.Setup(areaName);
					Popup.SelectAreaName = areaName;
				}
				else
				{
					MoveToStage(areaName);
				}
			}
			// Every other button is deselected, even when no button matched the area name.
			for (int i = 0; i < AreaPoints.Length; i++)
			{
				if (AreaPoints[i].AreaName != areaName)
				{
					AreaPoints[i].Deselect();
				}
			}
		}

		private void MoveToStage(AreaNames areaName)
		{
			if (areaName == ProfileInfo.Stage.GetNextAreaName())
			{
				if (_moveCoroutine == null)
				{
					_moveCoroutine = StartXCoroutine(ProcessMovePlayerIcon(areaName));
				}
			}
			else
			{
				XStaticBehaiour<UIManager>.Instance.SpawnSoliloquy(SoliloquyTypes.OnlyMoveToNextStage);
			}
		}

		public void Setup()
		{
			for (int i = 0; i < AreaPoints.Length; i++)
			{
				AreaPoints[i].Setup(WorldContents, i);
			}
			_moveCoroutine = null;
			SetPlayerIcon();
			SetPadIndex();
		}

		private void SetPlayerIcon()
		{
			UIWorldMapButton button = GetButton(ProfileInfo.Stage.CurrentAreaName);
			if (button != null)
			{
				PlayerIcon.anchoredPosition3D = button.anchoredPosition3D + OffsetPlayerIcon;
			}
		}

		private IEnumerator ProcessMovePlayerIcon(AreaNames nextArea)
		{
			Popup.IsMovingPlayer = true;
			UIWorldMapButton nextButton = GetButton(nextArea);
			if (nextButton != null)
			{
				nextButton.StopAnimationFrame();
				Vector3 originPoint = PlayerIcon.anchoredPosition3D;
				float runTime = 0f;
				// The icon lerps over 1.5 seconds, and runTime is clamped so the last step lands
				// exactly on the target button.
				float duration = 1.5f;
				bool isMove = false;
				while (runTime < duration)
				{
					runTime = Mathf.Min(runTime + Time.deltaTime, duration);
					PlayerIcon.anchoredPosition3D = Vector3.Lerp(originPoint, nextButton.anchoredPosition3D, runTime / duration);
					yield return null;
					// Checked after the yield. The stage move happens once, on the first frame
					// after runTime passes 1 second, which is about 67% of the way across.
					if (runTime > 1f && !isMove)
					{
						ProfileInfo.Stage.SetMoveType(StageMoveTypes.Run);
						ProfileInfo.Stage.MoveToNextStage();
						GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
						isMove = true;
					}
				}
			}
		}

		private UIWorldMapButton GetButton(AreaNames areaName)
		{
			for (int i = 0; i < AreaPoints.Length; i++)
			{
				if (AreaPoints[i].AreaName == areaName)
				{
					return AreaPoints[i];
				}
			}
			return null;
		}

		private void SetPadIndex()
		{
			AreaNames nextAreaName = ProfileInfo.Stage.GetNextAreaName();
			// Indices run from 2000 in AreaPoints order, linking down to the previous button and
			// up to the next. For example, with the next area at position 2, buttons get 2000,
			// 2001 and 2002, button 2's up link is set to 0, and the loop stops, so later buttons
			// are not assigned here.
			int startIndex = 2000;
			for (int i = 0; i < AreaPoints.Length; i++)
			{
				AreaPoints[i].SelectIndex = startIndex + i;
				// The first button gets no down link.
				if (i != 0)
				{
					AreaPoints[i].SelectDownIndex = AreaPoints[i].SelectIndex - 1;
				}
				AreaPoints[i].SelectUpIndex = AreaPoints[i].SelectIndex + 1;
				if (AreaPoints[i].AreaName == nextAreaName)
				{
					AreaPoints[i].SelectUpIndex = 0;
					break;
				}
			}
		}
	}
}
