/*
 * Runs a paged tutorial popup. Setup loads a clone of the tutorial data and takes the last page
 * index from the longer of the keyboard and joystick description lists, then shows the page dots
 * and the first page. Refresh redraws the title, description, shortcut hint, video and dots for
 * TutorialCurrentIndex. LogicUpdate polls buttons and sticks and changes that index through
 * MovePrev and MoveNext. Every page change fades the cover image out, and when the controller type
 * changes, the controller-dependent texts and sprite asset are redrawn.
 */
using DG.Tweening;
using Rewired;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

namespace ObmeRix.UserInterface
{
	public class UITutorialPopup : UIPopup
	{
		public VideoPlayer VideoPlayer;
		public Image CoverImage;

		public UILocalizedText NameText;
		public UILocalizedText DescText;
		public UILocalizedText ShortcutText;

		public GameObject PageParent;
		public Image[] PageImages;
		public Sprite ActivePageSprite;
		public Sprite DeactivePageSprite;

		public TutorialNames TutorialName {
			get;
			set;
		}

		private TutorialData TutorialData {
			get;
			set;
		}

		private int TutorialCurrentIndex {
			get;
			set;
		}

		private int TutorialMaxIndex {
			get;
			set;
		}

		protected override float InputWaitTimeOnOpenPopup => 1.5f;

		public override void AutoGetComponents()
		{
			VideoPlayer = GetComponentInChildren<VideoPlayer>();
			CoverImage = this.FindComponent<Image>("Rect/Cover Image");
			NameText = this.FindComponent<UILocalizedText>("Rect/Name Text");
			DescText = this.FindComponent<UILocalizedText>("Rect/Desc Text");
			ShortcutText = this.FindComponent<UILocalizedText>("Rect/Shortcut Text");
			PageParent = this.FindGameObject("Rect/#Page");
		}

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();

			GlobalEvent<ControllerType>.Register(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, OnControllerTypeChanged);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();

			GlobalEvent<ControllerType>.Unregister(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, OnControllerTypeChanged);
		}

		/// <summary>
		/// Switching to the mouse is ignored, so the texts keep the wording of the last keyboard or
		/// pad. Any other controller type reloads the description, the shortcut and the sprite
		/// asset for that device.
		/// </summary>
		private void OnControllerTypeChanged(ControllerType controllerType)
		{
			if (controllerType == ControllerType.Mouse) {
				return;
			}

			SetDescriptionText();
			SetShortcutText();

			RefreshSpriteAsset();
		}

		public override void Open()
		{
			base.Open();

			FadeOutCover();
			ResetAndStopVideo();
		}

		public void Setup(TutorialNames tutorialName)
		{
			TutorialName = tutorialName;
			TutorialData = JsonDataManager.FindTutorialDataClone(TutorialName);
			TutorialCurrentIndex = 0;

			if (DataValidator.IsValid(TutorialData)) {
				// Example: 3 keyboard keys and 2 joystick keys give Max(2, 1) = 2, so the pages
				// are 0, 1 and 2.
				int maxKeyboardIndex = TutorialData.KeybordDescKeys.Length - 1;
				int maxPadIndex = TutorialData.JoystickDescKeys.Length - 1;
				TutorialMaxIndex = Mathf.Max(maxKeyboardIndex, maxPadIndex);

			} else {
				// Invalid data gives a single page. That hides the page dots and turns off paging
				// in LogicUpdate.
				TutorialMaxIndex = 0;
			}

			RefreshSpriteAsset();
			SetActiveOfPages();
			Refresh();
		}

		private void SetTitleText()
		{
			if (NameText != null) {
				string text = TutorialData.GetTitle(TutorialCurrentIndex);
				// An empty title leaves the previous text in place instead of clearing it.
				if (!string.IsNullOrEmpty(text)) {
					NameText.SetText(text);
				}
			}
		}

		private void SetDescriptionText()
		{
			if (DescText != null) {
				// The description depends on the current controller type, which is why
				// OnControllerTypeChanged calls this method again.
				string text = TutorialData.GetDescription(TutorialCurrentIndex, Singleton<TSInputManager>.Instance.CurrentControllerType);
				if (!string.IsNullOrEmpty(text)) {
					DescText.SetText(text);
				}
			}
		}

		private void SetShortcutText()
		{
			if (ShortcutText != null) {
				// The last page shows the cancel action with "Close"; every other page shows the
				// submit action with "Next". A one-page tutorial therefore shows Close straight
				// away.
				if (TutorialCurrentIndex == TutorialMaxIndex) {
					ShortcutText.SetText(string.Concat(
						ActionNames.UICancel.ConvertSpriteString(), " ",
						JsonDataManager.FindStringClone("Close")));
				} else {
					ShortcutText.SetText(string.Concat(
						ActionNames.UISubmit.ConvertSpriteString(), " ",
						JsonDataManager.FindStringClone("Next")));
				}
			}
		}

		private void RefreshSpriteAsset()
		{
			// The sprite asset is chosen by controller type, so the sprites embedded in the
			// description and shortcut texts come from the asset for the active device.
			TMP_SpriteAsset cursorTMPSpriteAsset = ResourcesManager.LoadSpriteAsset(Singleton<TSInputManager>.Instance.CurrentControllerType);
			if (DescText != null) {
				DescText.SetSpriteAsset(cursorTMPSpriteAsset);
			}
			if (ShortcutText != null) {
				ShortcutText.SetSpriteAsset(cursorTMPSpriteAsset);
			}
		}

		private void SetAndPlayVideo()
		{
			if (VideoPlayer != null) {
				string videoName = TutorialData.GetVideoName(TutorialCurrentIndex);
				// An empty video name leaves whatever clip was already assigned.
				if (!string.IsNullOrEmpty(videoName)) {
					VideoPlayer.clip = ResourcesManager.LoadVideo(videoName);
					VideoPlayer.Play();
				}
			}
		}

		private void ResetAndStopVideo()
		{
			if (VideoPlayer != null) {
				VideoPlayer.Stop();
				VideoPlayer.clip = null;
			}
		}

		private void SetActiveOfPages()
		{
			// With more than one page, dot i is shown only while i <= TutorialMaxIndex. For
			// example, a max of 2 shows dots 0, 1 and 2 and hides the rest.
			if (TutorialMaxIndex == 0) {
				PageParent.SetActive(false);
				return;
			}

			PageParent.SetActive(true);

			for (int i = 0; i < PageImages.Length; i++) {
				PageImages[i].SetActive(i <= TutorialMaxIndex);
			}
		}

		private void SetPageSprite()
		{
			if (TutorialMaxIndex == 0) {
				return;
			}

			// Only dots up to TutorialMaxIndex are touched. The dot for the current page gets
			// ActivePageSprite and the others get DeactivePageSprite.
			for (int i = PageImages.Length - 1; i >= 0; i--) {
				if (i <= TutorialMaxIndex) {
					if (i == TutorialCurrentIndex) {
						PageImages[i].SetSprite(ActivePageSprite);
					} else {
						PageImages[i].SetSprite(DeactivePageSprite);
					}
				}
			}
		}

		/// <summary>
		/// Seconds since the last stick-driven page turn. Input is read only once this passes 0.5
		/// s.
		/// </summary>
		private float _currentInputWaitTime = 0f;

		public override void LogicUpdate()
		{
			base.LogicUpdate();

			if (TutorialMaxIndex > 0) {
				// Buttons turn a page on their ButtonDown edge without resetting the timer. A
				// stick tilt beyond 0.5 does reset it, so a held stick turns one page every half
				// second instead of every frame. Left and right are checked separately, so both in
				// one frame step back and then forward.
				if (_currentInputWaitTime > 0.5f) {
					Singleton<TSInputManager>.Instance.GetInputState();

					if (Singleton<TSInputManager>.Instance.UIMoveLeftButton.CheckState(ButtonStates.ButtonDown)) {
						MovePrev();

					} else if (Singleton<TSInputManager>.Instance.PrimaryMovement.x < -0.5f) {
						MovePrev();
						_currentInputWaitTime = 0f;

					} else if (Singleton<TSInputManager>.Instance.RightPadMovement.x < -0.5f) {
						MovePrev();
						_currentInputWaitTime = 0f;
					}

					if (Singleton<TSInputManager>.Instance.UIMoveRightButton.CheckState(ButtonStates.ButtonDown)
						|| Singleton<TSInputManager>.Instance.UISubmitButton.CheckState(ButtonStates.ButtonDown)
						|| Singleton<TSInputManager>.Instance.UISubmit2Button.CheckState(ButtonStates.ButtonDown)) {
						MoveNext();

					} else if (Singleton<TSInputManager>.Instance.PrimaryMovement.x > 0.5f) {
						MoveNext();
						_currentInputWaitTime = 0f;

					} else if (Singleton<TSInputManager>.Instance.RightPadMovement.x > 0.5f) {
						MoveNext();
						_currentInputWaitTime = 0f;
					}
				}

				// The timer keeps running while waiting, and only when the tutorial has more than
				// one page.
				_currentInputWaitTime += Time.deltaTime;
			}
		}

		private void MovePrev()
		{
			// The guard keeps the index at 0 or above, and skips the fade and redraw when the
			// index would not change.
			if (TutorialCurrentIndex > 0) {
				TutorialCurrentIndex = Mathf.Max(TutorialCurrentIndex - 1, 0);
				FadeOutCover();
				Refresh();
			}
		}

		private void MoveNext()
		{
			if (TutorialCurrentIndex < TutorialMaxIndex) {
				TutorialCurrentIndex = Mathf.Min(TutorialCurrentIndex + 1, TutorialMaxIndex);
				FadeOutCover();
				Refresh();
			}
		}

		private Tweener tweener;

		/// <summary>
		/// A new fade starts only when none is running; a page turn during a fade lets that fade
		/// finish. The completion callback clears tweener so the next turn can start a fade again.
		/// </summary>
		private void FadeOutCover()
		{
			if (CoverImage != null) {
				if (tweener == null) {
					CoverImage.SetAlpha(1f);
					tweener = CoverImage.FadeOut(0f, 0.25f, 0f);
					tweener.onComplete += () => {
						tweener = null;
					};
				}
			}
		}

		private void Refresh()
		{
			SetTitleText();
			SetDescriptionText();
			SetShortcutText();
			SetAndPlayVideo();
			SetPageSprite();
		}

		public override void OnClose(bool result)
		{
			base.OnClose(result);

			ResetAndStopVideo();
			// Killing the tween stops it from changing the cover after the popup closes. tweener
			// is cleared here by hand because DOTween's Kill does not run onComplete by default.
			if (tweener != null) {
				tweener.Kill();
				tweener = null;
			}
		}
	}
}
