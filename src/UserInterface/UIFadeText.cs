/*
 * Fades the TextMeshPro text on this object when it starts, either once in or in an endless
 * out-and-in loop, depending on UseFadeOnStart and UseInfinityFade. Both paths use the same
 * Duration and DelayTime values.
 */
using System.Collections;
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {

    public class UIFadeText : XBehaviour {
        public TextMeshProUGUI TextPro;

        public float DelayTime = 0.0F; 	//페이드인 딜레이
        public float Duration;		//페이드인 시간

        public bool UseFadeOnStart;
        public bool UseInfinityFade = false; // UseFadeOnStart가 true일 시 UseInfinityFade가 true일시 무한루프 false일시 한번만 FadeIn된다.

        public override void AutoGetComponents() {
            TextPro = GetComponent<TextMeshProUGUI>();
        }

        private void OnValidate() {
            // Unity calls OnValidate in the editor when the component loads or a serialized field
            // changes, so this logs the object's hierarchy path each time.
            Log.Info("UIFadeText in " + this.GetHierarchyPath());
        }

        protected override void OnStart() {
            base.OnStart();

            if (UseFadeOnStart) {
                if (UseInfinityFade) {
                    // The loop path ignores the single-fade branch completely, so the first
                    // visible change is a fade out, not a fade in.
                    StartInfinityFadeInOut();
                } else {
                    StartFadeIn();
                }
            }
        }

        private void StartFadeIn() {
            TextPro.FadeIn(1f, Duration, DelayTime);
        }

        private void StartInfinityFadeInOut() {
            StartXCoroutine(ProcessInfinityFadeInOut());
        }

        private IEnumerator ProcessInfinityFadeInOut() {
            // One wait object is reused for every step. It spans Duration plus DelayTime plus 0.1
            // s, so Duration 1 and DelayTime 0.5 give 1.6 s between each fade call.
            WaitForSeconds wait = new WaitForSeconds(Duration + DelayTime + 0.1f);
            // The loop has no exit condition, so it keeps alternating until its coroutine is
            // stopped from outside.
            while (true) {
                TextPro.FadeOut(0f, Duration, DelayTime);
                yield return wait;
                TextPro.FadeIn(1f, Duration, DelayTime);
                yield return wait;
            }
        }
    }
}
