/*
 * Timeline signal that forwards a colour fade to UIManager, using the colour and durations set in
 * the inspector.
 */
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix
{
    public class SignalWhiteOut : TimelineSignal
    {
        public Color EffectColor;
        public float FadeDuration;
        public float ColorDuration;

        public override void AutoNaming()
        {
        }

        public void ColorFadeOut()
        {
            UIManager.Instance.ColorFadeOut(EffectColor, FadeDuration, ColorDuration);
        }

        public void ColorFadeInOut()
        {
            // The in-out variant passes 0 as the third argument, between FadeDuration and
            // ColorDuration.
            UIManager.Instance.ColorFadeInOut(EffectColor, FadeDuration, 0f, ColorDuration);
        }
    }
}
