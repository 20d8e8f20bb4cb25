/*
 * Reveals text on a TextMeshPro label, either one character per interval or, when
 * UseFadingInsteadOfTyping is set, as a one-second alpha fade, and notifies a single registered
 * listener once the text is fully shown. Callers store the text with Setup, then call StartTyping
 * to animate it or Complete to show it at once. StopTyping cancels a running animation without
 * notifying the listener. At most one coroutine runs at a time, tracked in _typingCoroutine, and
 * _isTyping is true while it animates.
 */
using BeldeRen;
using ObmeRix.Setting;
using System.Collections;
using UnityEngine;
using TMPro;
using UnityEngine.Events;

namespace ObmeRix.UserInterface {
    public class UITypingText : XBehaviour {
        public TextMeshProUGUI TextPro;
        public bool UseFadingInsteadOfTyping;
        /// <summary>
        /// Seconds between characters: 0.06 for Korean and 0.02 for every other language.
        /// </summary>
        public float TYPING_INTERVAL_TIME {
            get {
                if (GameSetting.Instance.Language.Name == LanguageNames.Korean) {
                    return 0.06f;
                } else if (GameSetting.Instance.Language.Name == LanguageNames.English) {
                    return 0.02f;
                }
                return 0.02f;
            }
        }

        // TYPING 변수
        private string _originalText;

        private string _displayedText;
        private int _currentIndex;
        private bool _isTyping;
        private Coroutine _typingCoroutine;

        // Event 변수
        private UnityAction _onCompleteTyping;

        // Fading 변수
        public const float FADE_DURATION_TIME = 1f;

        //=====================================================
        // 업데이트 함수
        //=====================================================
        public bool CheckTyping() => _isTyping;

        //=====================================================
        // 초기화 함수
        //=====================================================
        public override void AutoGetComponents() {
            TextPro = GetComponent<TextMeshProUGUI>();
        }
        protected void Awake() {
            if (TextPro == null) {
                TextPro = GetComponent<TextMeshProUGUI>();
            }
        }
        public void Setup(string content) {
            // Only stores the text; nothing appears on screen until StartTyping or Complete.
            _originalText = content;
        }

        //=====================================================
        // 출력 함수
        //=====================================================
        public void Complete() {
            // Complete does not stop a running coroutine, so callers call StopTyping first. In
            // fade mode only the alpha changes, so the label keeps whatever text ProcessFade last
            // set.
            if (UseFadingInsteadOfTyping) {
                TextPro.SetAlpha(1);
            } else {
                TextPro.SetText(_originalText);
            }
            CallCompleteTyping();
        }
        public void StartTyping() {
            // Does nothing while a handle is stored, so a new animation cannot begin until the
            // handle is cleared.
            if (_typingCoroutine == null) {
                if (UseFadingInsteadOfTyping) {
                    _typingCoroutine = StartXCoroutine(ProcessFade());
                } else {
                    _typingCoroutine = StartXCoroutine(ProcessTyping());
                }
            }
        }
        public void StopTyping() {
            _isTyping = false;
            StopXCoroutine(ref _typingCoroutine);
        }
        private IEnumerator ProcessTyping() {
            // The interval is read once per line, so a language change takes effect from the next
            // line.
            var waitForInterval = new WaitForSeconds(TYPING_INTERVAL_TIME);
            _isTyping = true;
            _currentIndex = 0;
            _displayedText = string.Empty;

            // _originalText must not be null here. Empty text still waits a frame, so the handle is
            // stored before it is cleared.
            if (_originalText.Length == 0) {
                yield return null;
            }
            while (_currentIndex < _originalText.Length) {
                char currentChar = _originalText[_currentIndex];
                // Each step appends either one character or a whole rich-text tag, and one
                // interval passes either way.
                TypeStyleTextAllAtOnce(currentChar);
                TextPro.SetText(_displayedText);
                yield return waitForInterval;
            }

            _isTyping = false;
            // The handle is cleared before the callback, so a StartTyping call made from the
            // listener is accepted.
            _typingCoroutine = null;
            CallCompleteTyping();
        }
        private IEnumerator ProcessFade() {
            float elapsedTime = 0f;
            _isTyping = true;
            TextPro.SetText(_originalText);
            TextPro.SetAlpha(0);

            // Alpha tracks elapsed time over one second; for example, at 0.25 seconds the alpha is
            // 0.25.
            while (elapsedTime < FADE_DURATION_TIME) {
                elapsedTime += Time.deltaTime;
                TextPro.SetAlpha(Mathf.Clamp01(elapsedTime / FADE_DURATION_TIME));
                yield return new WaitForEndOfFrame();
            }

            TextPro.SetAlpha(1);
            _isTyping = false;
            _typingCoroutine = null;
            CallCompleteTyping();
        }
        /// <summary>
        /// Tags are copied whole so TextMeshPro never renders a half-written tag. Example:
        /// "&lt;b&gt;Hi&lt;/b&gt;" takes four steps, showing "&lt;b&gt;", "&lt;b&gt;H",
        /// "&lt;b&gt;Hi" and "&lt;b&gt;Hi&lt;/b&gt;". A '&lt;' with no later '&gt;' is typed as a
        /// plain character.
        /// </summary>
        private void TypeStyleTextAllAtOnce(char currentChar) {
            // Tag 처리
            if (currentChar == '<') {
                int tagEnd = _originalText.IndexOf('>', _currentIndex);
                if (tagEnd != -1) {
                    string tag = _originalText.Substring(_currentIndex, tagEnd - _currentIndex + 1);
                    _displayedText += tag;
                    _currentIndex = tagEnd + 1;
                } else {
                    _displayedText += currentChar;
                    _currentIndex++;
                }
            } else {
                _displayedText += currentChar;
                _currentIndex++;
            }
        }

        //=====================================================
        // 이벤트 처리 : 타이핑 완료
        //=====================================================
        public void RegisterCompleteTyping(UnityAction action) {
            // Uses assignment rather than +=, so each registration replaces the previous listener.
            _onCompleteTyping = action;
        }
        public void UnregisterCompleteTyping() {
            _onCompleteTyping = null;
        }
        private void CallCompleteTyping() {
            if (_onCompleteTyping != null) {
                _onCompleteTyping();
            }
        }
    }
}
