/*
 * Scrolls the credits content vertically between two fixed y positions, with player-controlled
 * speed. Open resets the content to the start position at 1x. Each LogicUpdate first reads input
 * to step through a table of speed multipliers, then moves the content by speed times frame time
 * while it is inside the bounds.
 */
using ObmeRix.Setting;
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {
    public class UICreditsPopup : UIPopup {

        public RectTransform ContentRect;
        public TextMeshProUGUI CreditsText;
        public TextMeshProUGUI SpeedText;

        public float FirstScrollSpeed = 80.0f;
        /// <summary>
        /// Eleven steps: index 5 pauses, index 6 is normal forward speed, and negative values
        /// scroll backwards.
        /// </summary>
        private float[] SPEED_MULTIPLIERS = new float[] { -16.0f, -8.0f, -4.0f, -2.0f, -1.0f, 0.0f, 1.0f, 2.0f, 4.0f, 8.0f, 16.0f};

        private float _speed;
        private int _speedMultiplierIndex;

        private Vector2 _startPosition;
        private Vector2 _endPosition;

        public override void AutoGetComponents() {
            ContentRect = this.FindComponent<RectTransform>("Rect/Mask/Contents");
            CreditsText = this.FindComponent<TextMeshProUGUI>("Rect/Mask/Contents/Credits Text");
            SpeedText = this.FindComponent<TextMeshProUGUI>("Rect/Mask/Speed Text");
        }

        protected override void Awake() {
            base.Awake();

            // The content scrolls between y -1510 and y 1510 and keeps its x.
            _startPosition = new Vector2(ContentRect.anchoredPosition.x, -1510.0f);
            _endPosition = new Vector2(ContentRect.anchoredPosition.x, 1510.0f);
        }

        public override void Open() {
            base.Open();

            _speed = FirstScrollSpeed;
            // Index 6 is the 1x entry, which matches the label set below.
            _speedMultiplierIndex = 6;

            ContentRect.anchoredPosition = _startPosition;

            SpeedText.SetText("1x", true);
        }

        public override void LogicUpdate() {
            base.LogicUpdate();

            SetSpeed();

            // Positive speed moves the content up until it reaches the end y, and negative speed
            // moves it down until it reaches the start y; zero speed or a reached bound leaves it
            // still. The check comes before the step, so the last frame can pass a bound slightly.
            if (ContentRect.anchoredPosition.y < _endPosition.y && _speed > 0.0f) {
                ContentRect.anchoredPosition += (Vector2.up * _speed * Time.deltaTime);
            } else if (ContentRect.anchoredPosition.y > _startPosition.y && _speed < 0.0f) {
                ContentRect.anchoredPosition += (Vector2.up * _speed * Time.deltaTime);
            }
        }

        private void SetSpeed() {
            if (Singleton<TSInputManager>.Instance.UISubmitButton.CheckState(ButtonStates.ButtonDown) ||
                Singleton<TSInputManager>.Instance.UISubmit2Button.CheckState(ButtonStates.ButtonDown)) {
                // Submit and move-down each step one entry faster, clamped at 16x; for example,
                // going from index 6 to 7 sets speed to 80 * 2 = 160 per second.
                _speedMultiplierIndex = Mathf.Min((_speedMultiplierIndex + 1), (SPEED_MULTIPLIERS.Length - 1));
                _speed = FirstScrollSpeed * SPEED_MULTIPLIERS[_speedMultiplierIndex];
                SpeedText.SetText(string.Format("{0}x", SPEED_MULTIPLIERS[_speedMultiplierIndex]), true);

            } else if (Singleton<TSInputManager>.Instance.UIMoveDownButton.CheckState(ButtonStates.ButtonDown)) {
                _speedMultiplierIndex = Mathf.Min((_speedMultiplierIndex + 1), (SPEED_MULTIPLIERS.Length - 1));
                _speed = FirstScrollSpeed * SPEED_MULTIPLIERS[_speedMultiplierIndex];
                SpeedText.SetText(string.Format("{0}x", SPEED_MULTIPLIERS[_speedMultiplierIndex]), true);

            } else if (Singleton<TSInputManager>.Instance.UIMoveUpButton.CheckState(ButtonStates.ButtonDown)) {
                // Move-up steps one entry slower, clamped at index 0, which is -16x.
                _speedMultiplierIndex = Mathf.Max((_speedMultiplierIndex - 1), 0);
                _speed = FirstScrollSpeed * SPEED_MULTIPLIERS[_speedMultiplierIndex];
                SpeedText.SetText(string.Format("{0}x", SPEED_MULTIPLIERS[_speedMultiplierIndex]), true);
            }
        }
    }
}
