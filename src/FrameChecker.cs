/*
 * Shows a smoothed frame time, frame rate and lowest recent frame rate in a text label. Update
 * calls UpdateText every frame, which keeps a moving average of the frame delta and tracks the
 * minimum rate. A coroutine started in OnStart resets that minimum every 15 seconds, so the worst
 * value reflects only recent frames.
 */
using System.Collections;
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class FrameChecker : XBehaviour
    {
        public TextMeshProUGUI FrameText;

        private float _deltaTime;
        private float _milliSecond;
        private float _framePerSeconds;
        /// <summary>
        /// Starts at 100, so while every rate stays above 100 the label keeps showing 100 as the
        /// worst; the coroutine restores this same start value.
        /// </summary>
        private float _worstFps = 100;
        private string text;

        public override void AutoGetComponents()
        {
            FrameText = GetComponent<TextMeshProUGUI>();
        }

        protected void Awake()
        {
            SetActive(false);
        }

        protected override void OnStart()
        {
            base.OnStart();
            StartXCoroutine(ResetWorstFrame());
        }

        private IEnumerator ResetWorstFrame()
        {
            while (true)
            {
                // The loop never exits, so the reset repeats every 15 seconds for as long as the
                // coroutine runs.
                yield return new WaitForSeconds(15f);
                _worstFps = 100;
            }
        }

        private void Update()
        {
            UpdateText();
        }

        private void UpdateText()
        {
            if (FrameText != null)
            {
                // Exponential moving average that moves 10% toward each new delta: an average of
                // 0.020 s and a frame of 0.030 s give 0.021 s. From the starting 0, a first 0.016
                // s frame gives 0.0016 s, so early readings show far too high a rate until the
                // average settles.
                _deltaTime += (Time.deltaTime - _deltaTime) * 0.1f;
                _milliSecond = _deltaTime * 1000.0f;
                // The rate comes from the smoothed delta, so a single slow frame lowers it only
                // slightly and the worst value tracks sustained drops.
                _framePerSeconds = 1.0f / _deltaTime;
                if (_framePerSeconds < _worstFps)
                {
                    _worstFps = _framePerSeconds;
                }

                text = _milliSecond.ToString("F1") + "ms (" + _framePerSeconds.ToString("F1") + ") //worst : " + _worstFps.ToString("F1");
                FrameText.SetText(text);
            }
        }
    }
}
