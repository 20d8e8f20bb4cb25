/*
 * Extends a pointer-event UI element into a button that swaps its icon sprite by state, recolors
 * its text on hover, shows a selection frame and forwards input to registered callbacks. The icon
 * sprite is derived from Type and the state, so a button whose Type is None never changes its icon
 * and logs a warning on every attempt. Click callbacks fire on a left click only while the current
 * controller is a joystick; click-up callbacks fire on a left pointer release and on a joystick
 * right click. The index variants pass Index to their listeners and ignore duplicate
 * registrations, while the plain variants keep every registration.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {
    public class XButton : TSUIPointerEvent {
        /// <summary>
        /// The value passed to the index callbacks.
        /// </summary>
        public int Index;
        public ButtonTypes Type;
        /// <summary>
        /// OnValidate converts this into Type.
        /// </summary>
        public string TypeString;
        public Button Button;
        public XTextPro ButtonText;
        public XImage ButtonIcon;
        public XImage SelectImage;

        /// <summary>
        /// While set, hover and press leave the icon unchanged, and pointer exit shows the Lock
        /// icon.
        /// </summary>
        public bool IsLock;
        /// <summary>
        /// Turns on the TSColors.EnterButtonText color while the pointer is over the button.
        /// </summary>
        public bool IsEnterTextColor;

        // 이벤트 처리 변수
        private UnityEngine.Events.UnityAction _clickCallback;

        private UnityEngine.Events.UnityAction _clickUpCallback;
        private UnityEngine.Events.UnityAction _enterCallback;
        private UnityEngine.Events.UnityAction _exitCallback;
        private UnityEngine.Events.UnityAction<int> _clickWithIndexCallback;
        private UnityEngine.Events.UnityAction<int> _clickUpWithIndexCallback;

        // 컬러
        private Color _originColor;

        //=====================================================
        // 초기화 함수
        //=====================================================
        public override void AutoGetComponents() {
            Button = GetComponent<Button>();
            ButtonText = GetComponentInChildren<XTextPro>();
            ButtonIcon = this.FindComponent<XImage>("Icon Image");
            SelectImage = this.FindComponent<XImage>("Select Image");
            Selectable = GetComponent<UISelectable>();
            Clickable = GetComponent<UIClickable>();
        }
        public override void AutoSetting() {
            // Sets the Unlock icon only when both a type and an icon exist, which avoids the
            // warning SetStateIcon logs for None.
            if (Type != ButtonTypes.None) {
                if (ButtonIcon != null) {
                    SetStateIcon(ButtonIconStates.Unlock);
                }
            }
        }
        protected override void Awake() {
            base.Awake();
            if (ButtonText != null) {
                // Captured once, before any hover recoloring, so this is the color that exit and
                // enable restore.
                _originColor = ButtonText.TextPro.color;
            }
        }
        protected override void OnEnabled() {
            base.OnEnabled();
            // Each enable hides the select image and restores the original text color, whatever
            // state the button was in when it was disabled.
            HideSelectImage();
            ExitOriginTextColor();
        }
        private void OnValidate() {
            // OnValidate runs in the editor when inspector values change, keeping Type in step
            // with TypeString.
            TSEnumEx.ConvertTo<ButtonTypes>(ref Type, TypeString);
        }

        //=====================================================
        // UI 이벤트 처리함수
        //=====================================================
        public override void OnPointerEnter() {
            base.OnPointerEnter();

            if (!DetermineLock()) {
                SetStateIcon(ButtonIconStates.MouseOver);
            }

            PlayEnterMouseAudio();
            CallOnEnterCallback();

            if (IsEnterTextColor) {
                EnterChangeTextColor();
            }
            // A nonzero SelectIndex from the base class also shows a Normal select frame on this
            // transform; pointer exit removes it again.
            if (SelectIndex != 0) {
                SpawnSelectSlotFrame(UISelectFrameTypes.Normal, this.transform);
            }
        }
        public override void OnPointerExit() {
            base.OnPointerExit();

            if (!DetermineLock()) {
                SetStateIcon(ButtonIconStates.Unlock);
            }
            else {
                SetStateIcon(ButtonIconStates.Lock);
            }

            if (IsEnterTextColor) {
                ExitOriginTextColor();
            }

            CallOnExitCallback();

            if (SelectIndex != 0) {
                DespawnSelectSlotFrame();
            }
        }
        public override void OnPointerClickLeft() {
            base.OnPointerClickLeft();
            // Left clicks fire the click callbacks only for joystick input; with other input, the
            // click-up callbacks fired on release carry the action.
            if (TSInputManager.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                CallOnClickCallback();
                CallOnClickWithIndexCallback();
            }
        }
        public override void OnPointerDownClickLeft() {
            base.OnPointerDownClickLeft();
            if (!DetermineLock()) {
                SetStateIcon(ButtonIconStates.Click);
            }
        }
        public override void OnPointerUpClickLeft() {
            base.OnPointerUpClickLeft();
            if (!DetermineLock()) {
                SetStateIcon(ButtonIconStates.MouseOver);
            }
            PlayClickMouseAudio();
            CallOnClickUpCallback();
            CallOnClickUpWithIndexCallback();
        }
        public override void OnPointerClickRight() {
            base.OnPointerClickRight();
            // A joystick right click acts as click-up but calls only the plain click-up callbacks,
            // not the index ones.
            if (TSInputManager.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                CallOnClickUpCallback();
            }
        }
        private void EnterChangeTextColor() {
            // 선택가능 색상
            if (ButtonText != null) {
                ButtonText.SetTextColor(TSColors.EnterButtonText);
            }
        }
        private void ExitOriginTextColor() {
            // 원래 색상
            if (ButtonText != null) {
                ButtonText.SetTextColor(_originColor);
            }
        }
        private void PlayEnterMouseAudio() {
        }
        private void PlayClickMouseAudio() {
        }

        //=====================================================
        // 버튼 상태 함수
        //=====================================================
        private bool DetermineLock() {
            if (IsLock == true) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Lock and Unlock set the icon directly, without regard to whether the pointer is over the
        /// button.
        /// </summary>
        public void Lock() {
            IsLock = true;
            SetStateIcon(ButtonIconStates.Lock);
        }
        public void Unlock() {
            IsLock = false;
            SetStateIcon(ButtonIconStates.Unlock);
        }
        public void SetText(string content) {
            if (ButtonText != null) {
                ButtonText.SetText(content);
            }
        }
        public void SetSprite(Sprite sprite) {
            // A null sprite is ignored and the current icon is kept.
            if (ButtonIcon != null && sprite != null) {
                ButtonIcon.SetSprite(sprite);
            }
        }
        public virtual void SetStateIcon(ButtonIconStates buttonstate) {
            if (Type == ButtonTypes.None) {
                Log.Warning(LogTags.UI, "버튼의 타입이 할당되지 않았습니다.(" + this.name + ")");
                return;
            }

            if (ButtonIcon != null) {
                // The sprite name comes from Type and the state, so each ButtonTypes value
                // supplies its own set of state sprites.
                ButtonIcon.SetSprite(Type.GetSpriteButtonName(buttonstate));
            }
        }
        public void SetInteractive(bool value) {
            // Button must be assigned; AutoGetComponents fills it from this same object.
            Button.interactable = value;
        }
        private void OnButtonClick() {
            CallOnClickCallback();
            CallOnClickWithIndexCallback();
        }
        public void OnButtonClickUp() {
            CallOnClickUpCallback();
            CallOnClickUpWithIndexCallback();
        }

        //=====================================================
        // 이벤트 처리 함수 처리
        //=====================================================
        public void RegisterOnEnterCallback(UnityEngine.Events.UnityAction callback) {
            // Uses += with no duplicate check, so registering the same method twice invokes it
            // twice.
            _enterCallback += callback;
        }
        public void RegisterOnExitCallback(UnityEngine.Events.UnityAction callback) {
            _exitCallback += callback;
        }
        private void CallOnEnterCallback() {
            if (_enterCallback != null) {
                _enterCallback();
            }
        }
        private void CallOnExitCallback() {
            if (_exitCallback != null) {
                _exitCallback();
            }
        }
        public void RegisterOnClickCallback(UnityEngine.Events.UnityAction callback) {
            _clickCallback += callback;
        }
        public void RegisterOnClickUpCallback(UnityEngine.Events.UnityAction callback) {
            _clickUpCallback += callback;
        }
        /// <summary>
        /// Removes every click listener at once, not just a single one.
        /// </summary>
        public void UnregisterOnClickCallback() {
            _clickCallback = null;
        }
        public void UnregisterOnClickUpCallback() {
            _clickUpCallback = null;
        }
        private void CallOnClickCallback() {
            if (_clickCallback != null) {
                _clickCallback();
            }
        }
        private void CallOnClickUpCallback() {
            if (_clickUpCallback != null) {
                _clickUpCallback();
            }
        }
        public void RegisterOnClickWithIndexCallback(UnityEngine.Events.UnityAction<int> callback) {
            if (_clickWithIndexCallback != null) {
                // Delegate equality compares both target and method, so the same method on the
                // same object is added only once.
                var list = _clickWithIndexCallback.GetInvocationList();
                if (list.Length > 0) {
                    for (int i = 0; i < list.Length; i++) {
                        if (list[i] == (System.Delegate)callback) {
                            return;
                        }
                    }
                }
            }
            _clickWithIndexCallback += callback;
        }
        public void RegisterOnClickUpWithIndexCallback(UnityEngine.Events.UnityAction<int> callback) {
            // Uses the same duplicate check as the click variant above.
            if (_clickUpWithIndexCallback != null) {
                var list = _clickUpWithIndexCallback.GetInvocationList();
                if (list.Length > 0) {
                    for (int i = 0; i < list.Length; i++) {
                        if (list[i] == (System.Delegate)callback) {
                            return;
                        }
                    }
                }
            }
            _clickUpWithIndexCallback += callback;
        }
        private void UnregisterOnClickWithIndexCallback() {
            _clickWithIndexCallback = null;
        }
        private void UnregisterOnClickUpWithIndexCallback() {
            _clickUpWithIndexCallback = null;
        }
        private void CallOnClickWithIndexCallback() {
            if (_clickWithIndexCallback != null) {
                // Index is read at call time, so a changed Index is reported from the next click
                // on.
                _clickWithIndexCallback(Index);
            }
        }
        private void CallOnClickUpWithIndexCallback() {
            if (_clickUpWithIndexCallback != null) {
                _clickUpWithIndexCallback(Index);
            }
        }

        //=====================================================
        // 이미지 처리 함수
        //=====================================================
        public void ShowSelectImage() {
            if (SelectImage != null) {
                SelectImage.SetActive(true);
            }
        }
        public void HideSelectImage() {
            if (SelectImage != null) {
                SelectImage.SetActive(false);
            }
        }

    }
}
