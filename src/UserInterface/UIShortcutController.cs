/*
 * Shows and hides a set of child shortcut elements plus an optional background image, and re-shows
 * them when the global controller-type-changed event fires, unless CustomStringKey is set.
 * AutoGetComponents fills the element array and background, so it has to run before Refresh, Show
 * or Hide touch ShortcutElements. Refresh turns every element on, resets its text and counts them.
 * Show only refreshes elements that are already active in the hierarchy.
 */
using Rewired;
using BeldeRen;
using UnityEngine.UI;


namespace ObmeRix.UserInterface
{
    public class UIShortcutController : XBehaviour
    {
        public UIShortcutElement[] ShortcutElements;

        public Image Background;

        /// <summary>
        /// Written only by Refresh, which counts every element in the array, so after a Refresh it
        /// equals ShortcutElements.Length.
        /// </summary>
        public int ActivateCount;

        /// <summary>
        /// When true, controller-type changes do not call Show.
        /// </summary>
        public bool CustomStringKey;

        public override void AutoGetComponents()
        {
            this.ShortcutElements = base.GetComponentsInChildren<UIShortcutElement>();
            this.Background = this.FindComponent<Image>("Background");
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<ControllerType>.Register(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, new GlobalCallback<ControllerType>(this.Show));
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            // Unregisters the same Show overload that RegisterGlobalEvent added.
            GlobalEvent<ControllerType>.Unregister(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, new GlobalCallback<ControllerType>(this.Show));
        }

        public void Show(ControllerType controllerType)
        {
            if (!this.CustomStringKey)
            {
                this.Show();
            }
        }

        public virtual void Refresh()
        {
            if (this.Background != null)
            {
                this.Background.SetActive(true);
            }

            int num = 0;
            for (int i = 0; i < this.ShortcutElements.Length; i++)
            {
                num++;
                this.ShortcutElements[i].SetActive(true);
                this.ShortcutElements[i].SetStringText();
            }
            this.ActivateCount = num;
        }

        public virtual void Show()
        {
            if (this.Background != null)
            {
                this.Background.SetActive(true);
            }

            for (int i = 0; i < this.ShortcutElements.Length; i++)
            {
                // Elements that are turned off, for example by Hide, are skipped here rather than
                // turned back on; Refresh is the method that turns them all on.
                if (this.ShortcutElements[i].ActiveInHierarchy)
                {
                    this.ShortcutElements[i].Refresh();
                }
            }
        }

        public void Hide()
        {
            // Background is left as it is; only the elements are turned off.
            for (int i = 0; i < this.ShortcutElements.Length; i++)
            {
                this.ShortcutElements[i].SetActive(false);
            }
        }
    }
}
