/*
 * Shows a status-effect tooltip: Setup fades the group in, fills the name and description from
 * StringGetter for the given effect, and logs that it was shown.
 */
namespace ObmeRix.UserInterface
{
    using Data;
    using BeldeRen;
    using UnityEngine;

    public class UIStateEffectDetails : UIDetails
    {
        public UILocalizedText NameText;
        public UILocalizedText DescriptionText;
        public XCanvasGroup XCanvasGroup;

        public override void AutoGetComponents()
        {
            NameText = this.FindComponent<UILocalizedText>("First Line/Name Text");
            DescriptionText = this.FindComponent<UILocalizedText>("Description Text");
            XCanvasGroup = GetComponent<XCanvasGroup>();
        }

        /// <summary>
        /// The description colour is applied once at start, not on each Setup.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();

            DescriptionText?.SetTextColor(TSColors.Description);
        }

        public void Setup(StateEffects stateEffect)
        {
            XCanvasGroup.FadeIn(0.3f, 0.1f);

            SetNameText(stateEffect);
            SetDescriptionText(stateEffect);

            Log.Info(LogTags.UI_Details, $"상태이상 {stateEffect.ToLogString()}의 정보를 띄웁니다.");
        }

        /// <summary>
        /// Null-conditional calls let a prefab missing either text still work, with that line
        /// skipped.
        /// </summary>
        private void SetNameText(StateEffects stateEffect)
        {
            NameText?.SetText(StringGetter.GetString(stateEffect));
        }

        private void SetDescriptionText(StateEffects stateEffect)
        {
            DescriptionText?.SetText(StringGetter.GetDescString(stateEffect));
        }
    }
}
