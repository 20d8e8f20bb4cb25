/*
 * Details panel for one relic synergy, filled from a cloned synergy record looked up by name.
 * Setup pins the panel to the bottom-left anchor, fades it in, and stores the record and mode. It
 * then fills the name, current count, icons, tier descriptions and activation-count text, and a
 * frame later sizes the panel from the inner Rect. Mode chooses between two text paths: Default
 * uses the selected character's counts, while Order uses preview strings. An optional relic name
 * is passed through as ignoreRelicName to the description and count helpers.
 */
using ObmeRix.Data;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace ObmeRix.UserInterface
{
    public class UIRelicSynergyDetails : UIDetails
    {
        [Title("Assign")]
        public XCanvasGroup XCanvasGroup;
        public RectTransform Background;
        public UILocalizedText NameAndAddedCountingText;
        public Image SynergyIcon;
        public Image SynergyPanelIcon;
        public UIRelicSynergyDetailsDescription[] Descriptions;
        public TextMeshProUGUI ActivatingCountsText;
        public TextMeshProUGUI CurrentActivatingCountText;

        private RelicSynergyData _data;

        /// <summary>
        /// Setup sets this before any fill helper runs, because the count text, panel icon and
        /// descriptions all branch on it.
        /// </summary>
        public UIModeTypes Mode { get; set; }

        /// <summary>
        /// Read fresh on each access; the count and description helpers skip their work while it is
        /// null.
        /// </summary>
        private VCharacter CharacterInfo
        {
            get
            {
                return GameApp.GetSelectedCharacter();
            }
        }

        public override void AutoGetComponents()
        {
            XCanvasGroup = GetComponentInChildren<XCanvasGroup>();
            Background = this.FindComponent<RectTransform>("Rect");
            NameAndAddedCountingText = this.FindComponent<UILocalizedText>("Rect/Name and AddedCounting Text");
            SynergyIcon = this.FindComponent<Image>("Rect/First Line/Synergy Icon");
            SynergyPanelIcon = this.FindComponent<Image>("Rect/First Line/Synergy Panel Icon");
            Descriptions = GetComponentsInChildren<UIRelicSynergyDetailsDescription>();
            ActivatingCountsText = this.FindComponent<TextMeshProUGUI>("Rect/First Line/ActivatingCounts Text");
            CurrentActivatingCountText = this.FindComponent<TextMeshProUGUI>("Rect/First Line/Current Activating Count Text");
        }

        public void Setup(UIModeTypes mode, RelicSynergyNames name)
        {
            // Overload without a relic to ignore; it passes RelicNames.None.
            Setup(mode, name, RelicNames.None);
        }

        public void Setup(UIModeTypes mode, RelicSynergyNames name, RelicNames ignoreRelicName)
        {
            rectTransform.anchorMin = Vector2.zero;
            rectTransform.anchorMax = Vector2.zero;

            XCanvasGroup.FadeIn(0.3f, 0.1f);

            _data = JsonDataManager.FindRelicSynergyDataClone(name);
            Mode = mode;

            // With no record found, the panel still fades in and keeps its previous contents, and
            // no resize is scheduled.
            if (_data != null)
            {
                SetNameAndAddedCountingText();
                SetCurrentActivatingCountText();
                SetSynergyIcon();
                SetSynergyPanelIcon();
                SetDescroptions(ignoreRelicName);
                SetActivatingCounts(ignoreRelicName);

                CoroutineNextFrame(RefreshParentSize);
            }
        }

        private void SetNameAndAddedCountingText()
        {
            NameAndAddedCountingText.SetText(_data.Name.GetString());
        }

        private void SetCurrentActivatingCountText()
        {
            string currentActivatingCountText = string.Empty;
            // Default mode requests the live count string, passing addCount by ref starting at 0.
            // Any mode other than Default or Order leaves the text empty.
            if (Mode == UIModeTypes.Default)
            {
                int addCount = 0;
                currentActivatingCountText = _data.Name.GetCountString(CurrentActivatingCountText.fontSize, ref addCount);
            }
            else if (Mode == UIModeTypes.Order)
            {
                // Order mode shows a preview string built with 1 as the count argument, sized to
                // the text's current font size.
                currentActivatingCountText = _data.Name.GetPreviewCountString(1, CurrentActivatingCountText.fontSize);
            }
            CurrentActivatingCountText.SetText(currentActivatingCountText, true);
        }

        private void SetSynergyIcon()
        {
            SynergyIcon.SetSprite(_data.Name.GetSpriteName(), true);
        }

        private void SetSynergyPanelIcon()
        {
            // No hero relic is supplied, so the panel sprite depends only on the synergy name and
            // Mode.
            RelicNames heroRelicName = RelicNames.None;
            SynergyPanelIcon.SetSprite(_data.Name.GetSpritePanelName(Mode, heroRelicName), false);
        }

        private void SetActivatingCounts()
        {
            SetActivatingCounts(RelicNames.None);
        }

        private void SetActivatingCounts(RelicNames ignoreRelicName)
        {
            if (CharacterInfo != null)
            {
                ActivatingCountsText.SetText(CharacterInfo.Relic.GetSynergyActivatingCountString(_data, ignoreRelicName), true);
            }
        }

        /// <summary>
        /// Hides every description row, then shows one row per entry of _data.ActivatingCounts,
        /// with row i describing entry i. E.g. an array of length 2 shows rows 0 and 1 and leaves
        /// the rest hidden.
        /// </summary>
        private void SetDescroptions(RelicNames ignoreRelicName = RelicNames.None)
        {
            Clear();

            // When there are no description rows or no selected character, all rows stay hidden.
            if (Descriptions.IsValid() && CharacterInfo != null)
            {
                for (int i = 0; i < _data.ActivatingCounts.Length; i++)
                {
                    Descriptions[i].SetActive(true);
                    if (Mode == UIModeTypes.Default)
                    {
                        Descriptions[i].SetText(_data, i, ignoreRelicName);
                    }
                    else if (Mode == UIModeTypes.Order)
                    {
                        Descriptions[i].SetOrderText(_data, i);
                    }
                }
            }
        }

        private void Clear()
        {
            if (Descriptions.IsValid())
            {
                for (int i = 0; i < Descriptions.Length; i++)
                {
                    Descriptions[i].SetActive(false);
                }
            }
        }

        private void RefreshParentSize()
        {
            if (Rect != null)
            {
                // Copies both width and height from Rect, unlike the relic details panel, which
                // keeps its own width.
                this.rectTransform.sizeDelta = Rect.sizeDelta;
            }
        }
    }
}
