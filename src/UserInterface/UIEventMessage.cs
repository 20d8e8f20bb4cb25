/*
 * Shows a pooled event message with a name, a description and a sprite animation, then fades it
 * out and returns it through ResourcesManager. The three Setup overloads do the same steps in the
 * same order. They differ only in which StringGetter lookup fills the texts: name only, a value
 * for the description, or separate values for name and description. Every component is optional,
 * and a missing one is skipped.
 */
#undef DEBUG

using DG.Tweening;

using Lean.Pool;

using TMPro;

using UnityEngine.UI;

using ObmeRix.Resource;

using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIEventMessage : XBehaviour, IPoolable
    {
        public UICanvasGroupFader CanvasGroupFader;

        public Image DarkBackground;
        public TextMeshProUGUI NameText;
        public TextMeshProUGUI DescriptionText;

        public TSUIAnimationImage AnimationImage;

        public UICanvasGroupFader CanvasGroupTextFader;

        /// <summary>
        /// Children are found by path under this object, so renaming #Text, Name Text, Description
        /// Text or DarkBackground in the prefab leaves these fields null.
        /// </summary>
        public override void AutoGetComponents()
        {
            CanvasGroupFader = GetComponent<UICanvasGroupFader>();
            CanvasGroupTextFader = this.FindComponent<UICanvasGroupFader>("#Text");
            DarkBackground = this.FindComponent<Image>("DarkBackground");
            NameText = this.FindComponent<TextMeshProUGUI>("#Text/Name Text");
            DescriptionText = this.FindComponent<TextMeshProUGUI>("#Text/Description Text");
            AnimationImage = GetComponentInChildren<TSUIAnimationImage>();
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
            // An instance can be returned to the pool before its fade completes, so the
            // whole-message fader is given KillFade here.
            if (CanvasGroupFader != null)
            {
                CanvasGroupFader.KillFade();
            }
        }

        public void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        public void Setup(EventMessageNames name)
        {
            if (AnimationImage != null)
            {
                // The animation is played from its own Sprites list on every setup.
                AnimationImage.PlayOnlyOneCoroutine(AnimationImage.Sprites);
            }

            if (NameText != null)
            {
                NameText.SetText(StringGetter.GetString(name));
            }

            if (DescriptionText != null)
            {
                DescriptionText.SetText(StringGetter.GetDescString(name));
            }

            if (CanvasGroupTextFader != null)
            {
                // The text group fades in, and the whole message is then handed a fade-out with
                // Despawn as its callback.
                CanvasGroupTextFader.FadeIn();
            }
            if (CanvasGroupFader != null)
            {
                CanvasGroupFader.FadeOut(Despawn);
            }
        }

        public void Setup(EventMessageNames name, string value)
        {
            if (AnimationImage != null)
            {
                AnimationImage.PlayOnlyOneCoroutine(AnimationImage.Sprites);
            }

            if (NameText != null)
            {
                NameText.SetText(StringGetter.GetString(name));
            }

            if (DescriptionText != null)
            {
                // Only the description takes the extra value; the name uses the plain lookup.
                DescriptionText.SetText(StringGetter.GetDescString(name, value));
            }

            if (CanvasGroupTextFader != null)
            {
                CanvasGroupTextFader.FadeIn();
            }
            if (CanvasGroupFader != null)
            {
                CanvasGroupFader.FadeOut(Despawn);
            }
        }

        public void Setup(EventMessageNames name, string nameValue, string descValue)
        {
            if (AnimationImage != null)
            {
                AnimationImage.PlayOnlyOneCoroutine(AnimationImage.Sprites);
            }

            if (NameText != null)
            {
                NameText.SetText(StringGetter.GetString(name, nameValue));
            }

            if (DescriptionText != null)
            {
                DescriptionText.SetText(StringGetter.GetDescString(name, descValue));
            }

            if (CanvasGroupTextFader != null)
            {
                CanvasGroupTextFader.FadeIn();
            }
            if (CanvasGroupFader != null)
            {
                CanvasGroupFader.FadeOut(Despawn);
            }
        }
    }
}
