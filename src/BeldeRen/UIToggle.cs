/*
 * Represents one selectable entry of a UIToggleGroup. Hovering and button clicks ask the group to
 * select this entry by its Index, and a left click asks the group to execute. The group then calls
 * Select or Deselect, which switch the active and inactive images, the text size and the text
 * colour, and raise the matching UnityEvents. Lock and Unlock only set IsLock and show or hide the
 * lock image. The remaining setters pass text, size, font size and sprite to their components when
 * those are assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ObmeRix;
using TMPro;
using ObmeRix.Feedbacks;
using ObmeRix.UserInterface;

namespace BeldeRen
{
    /// <summary>
    /// UIElement Button
    /// </summary>
    [RequireComponent(typeof(Button))]
    public class UIToggle : XBehaviour
    {
        private Button _button;

        public UIToggleGroup ToggleGroup;

        public RectTransform Rect;

        public Image ToggleImage;
        public TextMeshProUGUI ToggleText;

        public Image ActiveImage;
        public Image DeactiveImage;
        public Image LockImage;

        public bool UseTextColorOnSelect = false;
        public Color NormalColor;
        public Color SelectedColor;

        public bool UseCustomToggleTextFontSize = false;
        public int ActiveToggleFontSize;
        public int DeactiveToggleFontSize;

        public TSFeedbacks SelectFeedbacks;
        public TSFeedbacks ExecuteFeedbacks;

        public UISelectable Selectable;
        public UIClickable Clickable;

        public UnityEvent OnSelect;
        public UnityEvent OnDeselect;

        public bool IsLock
        {
            get;
            private set;
        }

        /// <summary>
        /// Position in the group's ToggleList. UIToggleGroup.IndexToggle assigns it, and it is the
        /// value sent to the group on select.
        /// </summary>
        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// Fills the serialized references from this object, from its first UIToggleGroup parent,
        /// and from child objects found by the given names and paths. The Awake wiring relies on
        /// Selectable and Clickable being assigned before it runs.
        /// </summary>
        public override void AutoGetComponents()
        {
            Rect = GetComponent<RectTransform>();
            ToggleImage = GetComponent<Image>();
            ToggleGroup = this.FindFirstParentComponent<UIToggleGroup>();

            ActiveImage = this.FindComponent<Image>("Active Image");
            DeactiveImage = this.FindComponent<Image>("Deactive Image");
            LockImage = this.FindComponent<Image>("Lock Image");

            Selectable = GetComponent<UISelectable>();
            Clickable = GetComponent<UIClickable>();

            SelectFeedbacks = this.FindComponent<TSFeedbacks>("#Feedbacks/Select");
            ExecuteFeedbacks = this.FindComponent<TSFeedbacks>("#Feedbacks/Execute");
        }

        protected void Awake()
        {
            // Hovering through Selectable and clicking the Button both select; only a left click
            // through Clickable executes.
            _button = GetComponent<Button>();
            if (_button != null)
            {
                _button.onClick.AddListener(SelectInGroup);
            }

            if (Selectable != null)
            {
                Selectable.OnPointerEnterCallback.AddListener(SelectInGroup);
            }

            if (Clickable != null)
            {
                Clickable.OnPointerClickLeftCallback.AddListener(ExecuteInGroup);
            }
        }

        /// <summary>
        /// Changes only the IsLock flag and the visibility of LockImage.
        /// </summary>
        public void Lock()
        {
            IsLock = true;

            if (LockImage != null)
            {
                LockImage.gameObject.SetActive(true);
            }
        }

        public void Unlock()
        {
            IsLock = false;

            if (LockImage != null)
            {
                LockImage.gameObject.SetActive(false);
            }
        }

        private void SelectInGroup()
        {
            // TrySelect rejects indices outside the list and the index already selected. Hovering
            // again over the selected toggle therefore changes nothing and does not replay
            // SelectFeedbacks.
            if (ToggleGroup != null && ToggleGroup.TrySelect(Index))
            {
                ToggleGroup.Select(Index);

                if (SelectFeedbacks != null)
                {
                    SelectFeedbacks.PlayFeedbacks();
                }
            }
        }

        private void ExecuteInGroup()
        {
            if (ToggleGroup != null)
            {
                // The group plays the selected toggle's ExecuteFeedbacks, honouring OnlyOneSound.
                ToggleGroup.Execute();
            }
        }

        /// <summary>
        /// Called by the group, not by input. It only updates visuals and raises OnSelect, and
        /// leaves the group's selected index to the caller.
        /// </summary>
        public void Select()
        {
            if (ActiveImage != null)
            {
                ActiveImage.gameObject.SetActive(true);
            }

            if (DeactiveImage != null)
            {
                DeactiveImage.gameObject.SetActive(false);
            }

            if (UseCustomToggleTextFontSize)
            {
                SetFontSize(ActiveToggleFontSize);
            }

            if (UseTextColorOnSelect)
            {
                ToggleText.color = SelectedColor;
            }

            if (OnSelect != null)
            {
                OnSelect.Invoke();
            }
        }

        /// <summary>
        /// Mirrors Select. With both images assigned, exactly one of ActiveImage and DeactiveImage
        /// is visible after either call.
        /// </summary>
        public void Deselect()
        {
            if (ActiveImage != null)
            {
                ActiveImage.gameObject.SetActive(false);
            }

            if (DeactiveImage != null)
            {
                DeactiveImage.gameObject.SetActive(true);
            }

            if (UseCustomToggleTextFontSize)
            {
                SetFontSize(DeactiveToggleFontSize);
            }

            if (UseTextColorOnSelect)
            {
                ToggleText.color = NormalColor;
            }

            if (OnDeselect != null)
            {
                OnDeselect.Invoke();
            }
        }

        public void SetText(string text)
        {
            if (ToggleText != null)
            {
                ToggleText.text = text;
            }
        }

        public void ResetText()
        {
            if (ToggleText != null)
            {
                ToggleText.text = string.Empty;
            }
        }

        public void SetSize(Vector2 size)
        {
            if (Rect != null)
            {
                Rect.sizeDelta = size;
            }
        }

        /// <summary>
        /// Takes a float for TextMeshPro. Select and Deselect pass their int sizes through here, so
        /// a missing ToggleText skips the size change without error.
        /// </summary>
        public void SetFontSize(float fontSize)
        {
            if (ToggleText != null)
            {
                ToggleText.fontSize = fontSize;
            }
        }

        public void SetSprite(Sprite sprite)
        {
            if (ToggleImage != null)
            {
                ToggleImage.sprite = sprite;
            }
        }
    }
}
