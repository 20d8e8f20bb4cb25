/*
 * Shows and hides a world-space prompt by fading its canvas group. Initialization starts the
 * prompt fully transparent. Show activates the object, stops any running fade and fades in from
 * alpha 0 over FadeInDuration. Hide fades out from alpha 1 over FadeOutDuration and deactivates
 * the object once the fader reports completion.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix
{
    /// <summary>
    /// (게임 월드 공간에서) 특정 상황에서 안내 문구를 보여주는 프롬프트입니다.
    /// </summary>
    public class TSPrompt : XBehaviour
    {
        public Image Border;
        public Image Background;
        public UICanvasGroupFader CanvasGroupFader;
        public Text PromptText;
        public float FadeInDuration = 0.2f;
        public float FadeOutDuration = 0.2f;

        public virtual void Initialization()
        {
            CanvasGroupFader.SetAlpha(0);
        }

        public virtual void SetText(string newText)
        {
            PromptText.text = newText;
        }

        public virtual void SetBackgroundColor(Color newColor)
        {
            Background.color = newColor;
        }

        public virtual void SetTextColor(Color newColor)
        {
            PromptText.color = newColor;
        }

        public virtual void Show()
        {
            SetActive(true);

            // Stopping the current fade and resetting alpha to 0 makes each Show start from
            // transparent, even if it is called mid-fade.
            CanvasGroupFader.KillFade();
            CanvasGroupFader.SetAlpha(0);
            CanvasGroupFader.FadeInDuration = FadeInDuration;
            CanvasGroupFader.FadeIn();
        }

        public virtual void Hide()
        {
            CanvasGroupFader.SetAlpha(1f);
            CanvasGroupFader.FadeOutDuration = FadeOutDuration;
            CanvasGroupFader.FadeOut();
            CanvasGroupFader.SetCompeletedCallback(
                delegate
                {
                    SetActive(false);
                });
        }
    }
}
