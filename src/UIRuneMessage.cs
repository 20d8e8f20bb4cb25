/*
 * Pop-up message for an acquired rune. Setup sets the icon sprite, plays the frame animation and
 * sets the name. It fades the name and description in, queues a canvas fade-out ending in Despawn,
 * starts the icon hit effect, plays a sound and stores the callback. ForceSetup fills the icon and
 * name from DevRuneName without fades.
 */
using Lean.Pool;
using BeldeRen;
using ObmeRix.Audio;
using ObmeRix.Resource;
using UnityEngine.Events;

namespace ObmeRix
{
    public class UIRuneMessage : UIMessage, IPoolable
    {
        public RuneNames DevRuneName;

        private void ForceSetup()
        {
            if (DevRuneName != RuneNames.None)
            {
                IconAnimationImage.SetSprite(DevRuneName.GetSpriteName());
                NameText.SetText(StringGetter.GetString(DevRuneName));
            }
        }

        public override void Setup(RuneNames runeName, UnityAction onDespawn)
        {
            IconAnimationImage.SetSprite(runeName.GetSpriteName());
            FrameAnimationImage.PlayOnlyOneCoroutine();
            NameText.SetText(StringGetter.GetString(runeName));
            _ = NameText.TextPro.FadeIn(1f, FadeDuration, FadeDelayTime);
            // The description starts one delay after the name; with both values at 1, the name
            // fades in at 1s and the description at 2s.
            _ = DescText.TextPro.FadeIn(1f, FadeDuration, FadeDelayTime * 2f);

            if (CanvasGroupFader != null)
            {
                CanvasGroupFader.FadeOut(Despawn);
            }

            StartIconHitEffect();
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Creating_Quest);

            _onDespawnCallback = onDespawn;
        }
    }
}
