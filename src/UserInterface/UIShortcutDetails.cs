/*
 * Shows the left and right popup names as a shortcut bar only when a joystick is in use and the
 * left popup is an NPC popup or a book-of-runes popup. Popup open, close and controller-type
 * events rerun that check, while the popup refresh event only rewrites the names and colours. Show
 * starts one fade-in coroutine, and Hide stops it and zeroes the alpha. The stored coroutine
 * handle keeps repeated Show calls from restarting the fade.
 */
using System.Collections;
using Rewired;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {
	public class UIShortcutDetails : XBehaviour {
		/// <summary>
		/// Set true by Show and false by Hide.
		/// </summary>
		public bool Actiavte { get; set; }

		public CanvasGroup CanvasGroup;
		public XImage TopBackground;
		public XImage BottomBackground;
		public XTextPro LeftPopupNameText;
		public XTextPro RightPopupNameText;

		private Coroutine _fadeInCoroutine;

		public override void AutoGetComponents() {
			TopBackground = gameObject.FindComponent<XImage>("Top Background");
			BottomBackground = gameObject.FindComponent<XImage>("Bottom Background");
			LeftPopupNameText = gameObject.FindComponent<XTextPro>("LeftPopup Name");
			RightPopupNameText = gameObject.FindComponent<XTextPro>("RightPopup Name");
			CanvasGroup = GetComponent<CanvasGroup>();
		}

		protected override void RegisterGlobalEvent() {
			base.RegisterGlobalEvent();
			GlobalEvent.Register(GlobalEventType.GAME_POPUP_OPEN, Refresh);
			GlobalEvent.Register(GlobalEventType.GAME_POPUP_CLOSE, Refresh);

			GlobalEvent.Register(GlobalEventType.GAME_POPUP_REFRESH_ACTIVATE, RefreshText);

			// The controller event passes a ControllerType, so it needs the one-parameter Refresh
			// overload. That overload ignores the value and reads the current type from the input
			// manager.
			GlobalEvent<ControllerType>.Register(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, Refresh);
		}

		protected override void UnregisterGlobalEvent() {
			base.UnregisterGlobalEvent();
			GlobalEvent.Unregister(GlobalEventType.GAME_POPUP_OPEN, Refresh);
			GlobalEvent.Unregister(GlobalEventType.GAME_POPUP_CLOSE, Refresh);

			GlobalEvent.Unregister(GlobalEventType.GAME_POPUP_REFRESH_ACTIVATE, RefreshText);

			GlobalEvent<ControllerType>.Unregister(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, Refresh);
		}

		private void Refresh() {
			if (TryPadShortcut()) {
				Show();
			} else {
				Hide();
			}
		}

		private void RefreshText() {
			SetText();
		}

		private void Refresh(ControllerType type) {
			if (TryPadShortcut()) {
				Show();
			} else {
				Hide();
			}
		}

		/// <summary>
		/// Checked in order: no left popup or a non-joystick controller returns false; otherwise
		/// only the two listed popup types return true.
		/// </summary>
		private bool TryPadShortcut() {
			// 팝업이 모두 닫혀있음
			if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName == UIPopupNames.None) {
				return false;
			}
			// 패드가 아님
			if (Singleton<TSInputManager>.Instance.CurrentControllerType != ControllerType.Joystick) {
				return false;
			}
			if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup as UINPCPopup != null) {
				return true;
			}
			if (XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup as UIBookOfRunesPopup != null) {
				return true;
			}
			// default
			return false;
		}

		private void Show() {
			Actiavte = true;
			// A fade that is already running or finished is left as is, so repeated open events
			// don't reset the bar to transparent.
			if (_fadeInCoroutine == null) {
				_fadeInCoroutine = StartXCoroutine(FadeIn());
			}
			SetText();
		}

		private void SetText() {
			LeftPopupNameText.SetText(XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopupName.GetString());
			SetTextColor(XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup, LeftPopupNameText);
			RightPopupNameText.SetText(XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopupName.GetString());
			SetTextColor(XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup, RightPopupNameText);
		}

		private void SetTextColor(UIPopup popup, XTextPro textPro) {
			if (popup != null) {
				// An active popup's name is white, and a popup in deactivate mode gets the disable
				// colour. A null popup leaves the text's current colour.
				if (popup.DeactivateMode == false) {
					textPro.SetTextColor(TSColors.White);
				} else {
					textPro.SetTextColor(TSColors.Disable);
				}
			}
		}

		private void Hide() {
			Actiavte = false;
			// Alpha is zeroed only when a fade was started, so Hide on a bar that is already
			// hidden changes nothing.
			if (_fadeInCoroutine != null) {
				StopCoroutine(_fadeInCoroutine);
				_fadeInCoroutine = null;
				CanvasGroup.alpha = 0.0f;
			}
		}

		private IEnumerator FadeIn() {
			CanvasGroup.alpha = 0.0f;
			// Adds twice the frame time to alpha each frame, so it rises from 0 to 1 in about half
			// a second.
			while (CanvasGroup.alpha <= 1.0f) {
				CanvasGroup.alpha += Time.deltaTime * 2.0f;
				yield return null;
			}
		}
	}
}
