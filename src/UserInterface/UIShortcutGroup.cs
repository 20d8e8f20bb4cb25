/*
 * Drives a group of child shortcut elements and an optional background, turning them all on and
 * refreshing each element's Shortcut. Show runs from Awake unless CustomStringKey is set, from
 * OnEnabled in every case, and from the controller-type-changed event unless CustomStringKey is
 * set. When RefreshSizeDelta is true, Show also resizes each element along x. Hide turns off both
 * the background and the elements.
 */
using Rewired;
using BeldeRen;


namespace ObmeRix.UserInterface
{
    public class UIShortcutGroup : XBehaviour
    {
        public UIShortcutElement[] ShortcutElements;

        public XImage Background;

        public bool CustomStringKey;

        public bool RefreshSizeDelta;

        public override void AutoGetComponents()
        {
            this.ShortcutElements = base.GetComponentsInChildren<UIShortcutElement>();
            // Takes the first XImage found among this object and its children.
            this.Background = base.GetComponentInChildren<XImage>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<ControllerType>.Register(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, new GlobalCallback<ControllerType>(this.Show));
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<ControllerType>.Unregister(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, new GlobalCallback<ControllerType>(this.Show));
        }

        /// <summary>
        /// Unlike Awake and the event handler, this path ignores CustomStringKey.
        /// </summary>
        protected override void OnEnabled()
        {
            base.OnEnabled();

            this.Show();
        }

        protected void Awake()
        {
            if (!this.CustomStringKey)
            {
                this.Show();
            }
        }

        public void Show(ControllerType controllerType)
        {
            if (!this.CustomStringKey)
            {
                this.Show();
            }
        }

        public void Show()
        {
            if (this.Background != null)
            {
                this.Background.SetActive(true);
            }

            for (int i = 0; i < this.ShortcutElements.Length; i++)
            {
                this.ShortcutElements[i].SetActive(true);
                // Unlike UIShortcutController.Show, this turns on every element, including ones
                // Hide turned off, before refreshing its Shortcut.
                this.ShortcutElements[i].Shortcut.Refresh();
            }

            // This pass starts only after the first loop has activated and refreshed all elements,
            // so each RefreshSizeX call sees content that has already been updated.
            if (this.RefreshSizeDelta)
            {
                for (int i = 0; i < this.ShortcutElements.Length; i++)
                {
                    this.ShortcutElements[i].RefreshSizeX();
                }
            }
        }

        public void Hide()
        {
            if (this.Background != null)
            {
                this.Background.SetActive(false);
            }

            for (int i = 0; i < this.ShortcutElements.Length; i++)
            {
                this.ShortcutElements[i].SetActive(false);
            }
        }
    }
}
