/*
 * Keeps an ordered list of XButtons and moves a single selection through it with keyboard or
 * gamepad input. When enabled, it selects the first button one frame later. LateUpdate then steps
 * to the previous or next button, and each step blocks further movement for INPUT_REST_TIME.
 * Update fires the selected button's click-up when the UI submit button is released. SelectedIndex
 * is the shared cursor, and SelectButtonImage shows the select image only on the button at that
 * index.
 */
using System.Collections.Generic;
using System.Diagnostics;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {

    public class XButtonGroup : XBehaviour {

        public List<XButton> Buttons = new List<XButton>();
        public bool CustomFirstSelect;         // OnEnable 시 첫 번째 버튼을 선택하지 않음.
        /// <summary>
        /// -1 means no selection. Update checks the range before using it, and the Select methods
        /// change it one step at a time.
        /// </summary>
        public int SelectedIndex = -1;
        public bool HorizontalLogic = false;   // 가로 버튼 선택
        public bool VerticalLogic = false;     // 세로 버튼 선택
        public Vector3 CursorOffset = Vector3.zero;

        private ButtonComparer _buttonComparer;

        protected bool _isBlockInput;
        /// <summary>
        /// Seconds that movement stays blocked after each step. A held direction on a list of 4
        /// starting at index 0 reaches index 3 after about 0.6 s, with steps at roughly 0, 0.3 and
        /// 0.6 s.
        /// </summary>
        protected const float INPUT_REST_TIME = 0.3f;

        public override void AutoGetComponents() {
            Buttons.Clear();
            Buttons.AddRange(GetComponentsInChildren<XButton>());
        }

        [Conditional("UNITY_EDITOR")]
        private void SetIndexInChildren() {
            if (Buttons != null && Buttons.Count > 0) {
                for (int i = 0; i < Buttons.Count; i++) {
                    Buttons[i].Index = i;
                }
            }
        }

        private void Update() {
            if (Singleton<TSInputManager>.Instance.UISubmitButton.CheckState(ButtonStates.ButtonUp)) {
                // Guards against -1 and against an index left past the end after buttons were
                // removed.
                if (0 <= SelectedIndex && SelectedIndex < Buttons.Count) {
                    Buttons[SelectedIndex].OnButtonClickUp();
                }
            }
        }

        protected void Awake() {
            _buttonComparer = new ButtonComparer();
        }

        public void AddButton(XButton button) {
            // Duplicates are ignored. Re-sorting keeps the comparer's order, but SelectedIndex is
            // not adjusted, so after a sort it can point at a different button.
            if (!Buttons.Contains(button)) {
                Buttons.Add(button);
                if (Buttons.Count > 1) {
                    Buttons.Sort(_buttonComparer);
                }
            }
        }

        public void RemoveButton(XButton button) {
            if (Buttons.Contains(button)) {
                Buttons.Remove(button);
                if (Buttons.Count > 1) {
                    Buttons.Sort(_buttonComparer);
                }
            }
        }

        protected override void OnEnabled() {
            base.OnEnabled();

            // Clears any block left over from before the object was disabled, so navigation
            // responds straight away after enabling.
            _isBlockInput = false;

            if (!CustomFirstSelect) {
                // The first selection is deferred through CoroutineNextFrame instead of running
                // inside OnEnabled.
                CoroutineNextFrame(SelectFirstButton);
            }
        }

        public void SelectFirstButton() {
            // Sets the index to 0 even when the list is empty. In that case SelectButton's count
            // check fails and nothing is selected.
            SelectedIndex = 0;
            SelectButton();
        }

        private void LateUpdate() {
            // While blocked, only movement stops. Submit handling in Update still runs.
            if (_isBlockInput) {
                return;
            }

            // Both flags may be set, and each one reads its own direction in the same frame.
            if (HorizontalLogic) {
                HorizontalMove();
            }
            if (VerticalLogic) {
                VerticalMove();
            }
        }

        private void HorizontalMove() {
            // HorizontalMove reads the vertical stick axis and the up/down buttons. On a joystick
            // the axis must pass 0.5 in either direction: positive y goes to the previous button,
            // negative to the next.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                if (Singleton<TSInputManager>.Instance.PrimaryMovement.y > 0.5f) {
                    SelectPrevButton();
                } else if (Singleton<TSInputManager>.Instance.PrimaryMovement.y < -0.5f) {
                    SelectNextButton();
                }
            } else {
                if (Singleton<TSInputManager>.Instance.UIMoveUpButton.CheckState(ButtonStates.ButtonPressed)) {
                    SelectPrevButton();
                } else if (Singleton<TSInputManager>.Instance.UIMoveDownButton.CheckState(ButtonStates.ButtonPressed)) {
                    SelectNextButton();
                }
            }
        }

        private void VerticalMove() {
            // VerticalMove reads the horizontal axis and the left/right buttons. Negative x or
            // left goes to the previous button, positive x or right to the next.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                if (Singleton<TSInputManager>.Instance.PrimaryMovement.x < -0.5f) {
                    SelectPrevButton();
                } else if (Singleton<TSInputManager>.Instance.PrimaryMovement.x > 0.5f) {
                    SelectNextButton();
                }
            } else {
                if (Singleton<TSInputManager>.Instance.UIMoveLeftButton.CheckState(ButtonStates.ButtonPressed)) {
                    SelectPrevButton();
                } else if (Singleton<TSInputManager>.Instance.UIMoveRightButton.CheckState(ButtonStates.ButtonPressed)) {
                    SelectNextButton();
                }
            }
        }

        protected void StartBlockInput() {
            // The flag is set first, and a timer clears it after INPUT_REST_TIME, so LateUpdate
            // skips movement during that window.
            SetBlockInput();
            CoroutineNextTimer(INPUT_REST_TIME, ResetBlockInput);
        }

        private void SetBlockInput() {
            _isBlockInput = true;
        }

        private void ResetBlockInput() {
            _isBlockInput = false;
        }

        public void SelectPrevButton() {
            // At the first button nothing changes, but input is still blocked below, so holding
            // past either end does not spin every frame.
            if (0 < SelectedIndex) {
                SelectedIndex--;
                Buttons[SelectedIndex].Button.Select();
                SelectButtonImage(SelectedIndex);
            }
            StartBlockInput();
        }

        public void SelectNextButton() {
            // With 3 buttons and SelectedIndex 2, 3 > 3 is false and the selection stays on the
            // last button.
            if (Buttons.Count > SelectedIndex + 1) {
                SelectedIndex++;
                Buttons[SelectedIndex].Button.Select();
                SelectButtonImage(SelectedIndex);
            }
            StartBlockInput();
        }

        public void SelectButton() {
            // Reapplies both the Unity selection and the highlight for the current SelectedIndex.
            if (Buttons.Count > SelectedIndex) {
                Buttons[SelectedIndex].Button.Select();
                SelectButtonImage(SelectedIndex);
            }
        }

        /// <summary>
        /// The parameter is compared as an index, so passing -1 or any value outside the list hides
        /// every select image.
        /// </summary>
        public void SelectButtonImage(int count) {
            for (int i = 0; i < Buttons.Count; i++) {
                if (i == count) {
                    Buttons[i].ShowSelectImage();
                } else {
                    Buttons[i].HideSelectImage();
                }
            }
        }
    }
}
