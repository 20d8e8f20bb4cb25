/*
 * Pop-up message for a crafted item. Setup fills the animated icon, name, description and
 * sub-description from the item, then fades the three texts in one after another. It queues a
 * canvas fade-out that ends in Despawn, restarts the icon hit effect and plays a one-shot sound.
 */
using BeldeRen;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;

namespace ObmeRix
{
    public class UICraftingItemMessage : UIMessage
    {
        public UILocalizedText SubDescText;

        public override void AutoGetComponents()
        {
            SubDescText = FindComponent<UILocalizedText>("#Text/Sub-Desc Text");
        }

        public override void Setup(VItem itemInfo)
        {
            IconAnimationImage.SetStartAndLoopSprite(itemInfo.Name);
            IconAnimationImage.SetActive(true);

            FrameAnimationImage.PlayOnlyOneCoroutine();
            NameText.SetText(itemInfo.Name.GetString());
            DescText.SetText(itemInfo.GetDescString());
            SubDescText.SetText(itemInfo.Name.GetSubDescString());

            // The fixed delays of 1, 2 and 3 seconds stagger the texts, so name, description and
            // sub-description appear in that order.
            _ = NameText.TextPro.FadeIn(1f, 1f, 1f);
            _ = DescText.TextPro.FadeIn(1f, 1f, 2f);
            _ = SubDescText.TextPro.FadeIn(1f, 1f, 3f);

            if (CanvasGroupFader != null)
            {
                // FadeOutDelayTime is not set here, so the fade-out uses whatever delay the fader
                // already holds.
                CanvasGroupFader.FadeOut(Despawn);
            }

            // StartIconHitEffect also stops any running effect first, so the coroutine is
            // restarted from the beginning.
            StopIconHitEffect();
            StartIconHitEffect();
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Creating_Quest);
        }
    }
}
