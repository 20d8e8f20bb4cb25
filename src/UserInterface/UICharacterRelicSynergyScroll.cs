/*
 * Builds and manages the scrollable list of the selected character's synergies. Refresh sets the
 * mode, closes any comparison view and despawns old elements. It then spawns one element per
 * synergy whose count is above zero: plain elements in Default mode, or preview elements in
 * Preview mode with one relic ignored. The list is reordered by count and activation, and
 * navigation indices are then assigned. In Preview mode with an active preview element,
 * LogicUpdate lets the comparison button show one details panel per active element in a grid over
 * a darkened background while it is held.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

using BeldeRen;

using ObmeRix.Resource;

namespace ObmeRix.UserInterface
{
    public class UICharacterRelicSynergyScroll : XBehaviour
    {
        /// <summary>
        /// Read in SpawnDetails for the selected relic, so it has to be set before the comparison
        /// view opens.
        /// </summary>
        public UICharacterRelicChangePopup ChangePopup { get; set; }
        /// <summary>
        /// Used only in Default mode, to register selection points after spawning.
        /// </summary>
        public UICharacterItemPopup       ItemPopup    { get; set; }
        public UIModeTypes                Mode         { get; set; }

        public RectTransform       Content;
        public Image               ViewSynergyDarkBackground;
        public GridLayoutGroup     ViewSynergyDetailsLayout;
        public UIShortcutElement   ShortcutElement;
        public BeldeRen.XScroll Scroll;

        /// <summary>
        /// Replaced by SelectionSortCount with components read back from the hierarchy, so its
        /// order matches the sibling order on screen.
        /// </summary>
        public List<UICharacterRelicSynergy> Elements = new List<UICharacterRelicSynergy>();

        /// <summary>
        /// Panels of the comparison view; ClearDetails closes them and empties the list.
        /// </summary>
        private readonly List<UIRelicSynergyDetails> _synergyDetails = new List<UIRelicSynergyDetails>();

        /// <summary>
        /// Set when Preview sorting finds an active preview element and cleared by
        /// DeactivateViewSynergy; together with Preview mode it enables the comparison button.
        /// </summary>
        private bool _isChangeSynergy = false;


        public override void AutoGetComponents()
        {
            Content = this.FindComponent<RectTransform>("Viewport/Content");
            ViewSynergyDarkBackground = this.FindComponent<Image>("Dark Background");
            ViewSynergyDetailsLayout = this.FindComponent<GridLayoutGroup>("#View Synergy Details");
            ShortcutElement = this.GetComponentInChildren<UIShortcutElement>();
            Scroll = this.GetComponentInChildren<BeldeRen.XScroll>();
        }

        public void LogicUpdate()
        {
            // Button input is read only while the comparison view is available; button down shows
            // the view and button up hides it.
            if (TryViewChangingSynergy())
            {
                if (Singleton<TSInputManager>.Instance.ComparisonButton.CheckState(ButtonStates.ButtonDown))
                {
                    ShowViewChangingSynergy();
                }
                else if (Singleton<TSInputManager>.Instance.ComparisonButton.CheckState(ButtonStates.ButtonUp))
                {
                    HideViewChangingSynergy();
                }
            }
        }

        private bool TryViewChangingSynergy()
        {
            if (Mode == UIModeTypes.Preview && _isChangeSynergy)
            {
                return true;
            }

            return false;
        }
        private void ShowViewChangingSynergy()
        {
            if (ViewSynergyDarkBackground != null)
            {
                ViewSynergyDarkBackground.SetAlpha(0.8f);
                ViewSynergyDarkBackground.raycastTarget = true;
            }

            SpawnSynergyDetails();
        }

        private void SpawnSynergyDetails()
        {
            if (Elements.IsValid())
            {
                List<UICharacterRelicPreviewSynergyElement> elements = new List<UICharacterRelicPreviewSynergyElement>();

                SetActivatingElement(ref elements);
                SpawnDetails(elements);
            }
        }

        private void SetActivatingElement(ref List<UICharacterRelicPreviewSynergyElement> elements)
        {
            for (int i = 0; i < Elements.Count; i++)
            {
                var preview = Elements[i] as UICharacterRelicPreviewSynergyElement;

                // Deactive previews are left out, so only synergies whose count would change get a
                // panel.
                if (preview != null && preview.IsDeactive == false)
                {
                    elements.Add(preview);
                }
            }
        }

        // Details 하나 Spawn해서 Prefab해서 
        // ViewSynergyDetailsLayout에 넣어준다
        private void SpawnDetails(List<UICharacterRelicPreviewSynergyElement> previewElements)
        {
            if (previewElements.IsValid() == false)
            {
                return;
            }

            for (int i = 0; i < previewElements.Count; i++)
            {
                var details = XStaticBehaiour<UIManager>.Instance.DetailsManager.
                    SpawnDetails(UIDetailsNames.RelicSynergy) as UIRelicSynergyDetails;

                if (details != null)
                {
                    var synergyName = previewElements[i].Name;
                    // Each panel is set up with the relic selected in the change popup, which is
                    // dereferenced here.
                    var takeRelicName = ChangePopup.RelicSlotGroup.SelectedRelicName;

                    details.Setup(UIModeTypes.Default, synergyName, takeRelicName);
                    // Reparented under the grid so that the layout arranges the panels.
                    details.transform.SetParent(ViewSynergyDetailsLayout.transform);
                    _synergyDetails.Add(details);
                }
            }

            // The grid is recalculated after 0.1 seconds of real time, once the new children are
            // in place.
            CoroutineNextRealTimer(0.1f, UpdateGridLayout);
        }
        private void UpdateGridLayout()
        {
            this.ViewSynergyDetailsLayout.CalculateLayoutInputVertical();
            this.ViewSynergyDetailsLayout.CalculateLayoutInputHorizontal();
            this.ViewSynergyDetailsLayout.SetLayoutVertical();
            this.ViewSynergyDetailsLayout.SetLayoutHorizontal();
        }
        
        private void HideViewChangingSynergy()
        {
            // Works with no open panels, since ClearDetails only loops over what it holds.
            ClearDetails();

            if (ViewSynergyDarkBackground != null)
            {
                ViewSynergyDarkBackground.SetAlpha(0f);
                ViewSynergyDarkBackground.raycastTarget = false;
            }
        }
        private void ClearDetails()
        {
            if (_synergyDetails.IsValid())
            {
                for (int i = 0; i < _synergyDetails.Count; i++)
                {
                   _synergyDetails[i].CloseWithFailure();
                }
            }

            _synergyDetails.Clear();
        }

        public void Refresh(UIModeTypes mode, 
                            RelicNames ignoreRelicName = RelicNames.None)
        {
            this.Mode = mode;

            // Closes the comparison view and despawns old elements before spawning new ones,
            // because SpawnSynergyElement spawns only into an empty Elements list.
            HideViewChangingSynergy();
            Clear();

            SpawnSynergyElement(ignoreRelicName);
        }

        public void SpawnSynergyElement(RelicNames ignoreRelicName)
        {
            RelicSynergyNames[] synergies = GetSynergies(ignoreRelicName);

            // Resets _isChangeSynergy and hides the shortcut; SelectionSortCount turns them back
            // on if it finds an active preview element.
            DeactivateViewSynergy();

            // Nothing is spawned if GetSynergies returns null or an empty array, or if Elements
            // still holds items.
            if (synergies.IsValidArray() && Elements.IsValid() == false)
            {
                for (int i = 0; i < synergies.Length; i++)
                {
                    if (Mode == UIModeTypes.Default)
                    {
                        SpawnRelicSynergyElement(synergies[i]);
                    }
                    else if (Mode == UIModeTypes.Preview)
                    {
                        SpawnRelicSynergyPreviewElement(synergies[i], ignoreRelicName);
                    }
                }
            }

            // Sorting replaces Elements with the on-screen order before navigation indices are
            // set, so up and down follow the visible list.
            SelectionSortCount(ref Elements);
            SetSelectIndex();

            //  Default만 들어오도록 변경
            if (Mode == UIModeTypes.Default)
            {
                // The elements exist by this point, so RegisterSelectPoint picks up their pointer
                // events; ItemPopup has to be set when the mode is Default.
                ItemPopup.RegisterSelectPoint();
            }
        }
        private void SpawnRelicSynergyElement(RelicSynergyNames synergyName)
        {
            var element = ResourcesManager.SpawnPrefab<UICharacterRelicSynergyElement>("UICharacterRelicSynergyElement",
                                                             Content);

            if (element != null)
            {
                element.Setup(synergyName);
                element.SynergyScroll = this;
                Elements.Add(element);
            }
        }
        private void SpawnRelicSynergyPreviewElement(RelicSynergyNames synergyName, RelicNames ignoreRelicName)
        {
            var element = ResourcesManager.SpawnPrefab<UICharacterRelicPreviewSynergyElement>(
                "UICharacterRelicPreviewSynergyElement",
                Content);

            if (element != null)
            {
                element.Setup(synergyName);
                element.SynergyScroll = this;
                // SetPreview runs after Setup because it overwrites the count text and panel
                // sprite that Setup wrote.
                element.SetPreview(ignoreRelicName);
                Elements.Add(element);
            }
        }

        public void SelectionSortCount(ref List<UICharacterRelicSynergy> elements)
        {
            // Sorts by TotalCount, highest first, then moves each element to the end in that order
            // so that the sibling order matches the sort.
            elements = elements.OrderByDescending(element => element.TotalCount).ToList();

            for (int i = 0; i < elements.Count; i++)
            {
                elements[i].transform.SetAsLastSibling();
            }

            // Going from the lowest count up, each activated synergy (count at least its first
            // activating count) is moved to the front. Example: counts 3, 2, 1, 0 with first
            // thresholds 2, 3, 1, 1 end up ordered 3, 1, 2, 0.
            for (int i = elements.Count - 1; i >= 0; i--)
            {
                var data = Data.JsonDataManager.FindRelicSynergyDataClone(elements[i].Name);
                
                if (data.IsValid() && data.ActivatingCounts[0] <= elements[i].TotalCount)
                {
                    elements[i].transform.SetAsFirstSibling();
                }
            }

            // [ 3 2 1 0 0 ] is 이미 정리된 리스트
            elements = base.GetComponentsInChildren<UICharacterRelicSynergy>().ToList();
            
            //  Preview
            if (Mode == UIModeTypes.Preview)
            {
                // Elements now follows the sibling order read back from the hierarchy. In Preview
                // mode, deactive previews are pushed to the end, and any active preview enables
                // the comparison view.
                for (int i = 0; i < elements.Count; i++)
                {
                    var preview = elements[i] as UICharacterRelicPreviewSynergyElement;

                    if (preview != null)
                    {
                        if (preview.IsDeactive)
                        {
                            elements[i].transform.SetAsLastSibling();
                        }
                        else
                        {
                            ActivateViewSynergy();
                            _isChangeSynergy = true;
                        }
                    }
                }
            }
        }

        private void ActivateViewSynergy()
        {
            _isChangeSynergy = true;
            
            if (ShortcutElement != null)
            {
                ShortcutElement.SetActive(true);
            }
        }
        private void DeactivateViewSynergy()
        {
            _isChangeSynergy = false;

            if (ShortcutElement != null)
            {
                ShortcutElement.SetActive(false);
            }
        }

        private void SetSelectIndex()
        {
            if (Elements.IsValid())
            {
                for (int i = 0; i < Elements.Count; i++)
                {
                    if (i != Elements.Count - 1)
                    {
                        Elements[i].SetSelectIndex(i);
                    }
                    else
                    {
                        Elements[i].SetLastSelectIndex(i);
                    }
                }
            }
        }

        public void Clear()
        {
            if (Elements.IsValid())
            {
                for (int i = 0; i < Elements.Count; i++)
                {
                    Elements[i].Despawn();
                }
                Elements.Clear();
            }

            // Sets the scroll bar to 1 even when there were no elements to clear.
            Scroll.Scrollbar.value = 1f;
        }

        private RelicSynergyNames[] GetSynergies(RelicNames ignoreRelicName = RelicNames.None)
        {
            var character = GameApp.GetSelectedCharacter();

            if (character != null)
            {
                // Every synergy value is tested: one is kept when its count without the ignored
                // relic plus its additional count is above zero, so 1 + 0 is kept and 0 + 0 is
                // not.
                RelicSynergyNames[] allSynergyNames = TSEnumEx.GetValues<RelicSynergyNames>(false);
                List<RelicSynergyNames> myActivatingNames = new List<RelicSynergyNames>();

                for (int i = 0; i < allSynergyNames.Length; i++)
                {
                    var current = character.Relic.FindRelicSynergyCount(allSynergyNames[i], ignoreRelicName)
                                + character.Relic.GetAdditionalSynergyCount(allSynergyNames[i]);

                    if (current > 0)
                    {
                        myActivatingNames.Add(allSynergyNames[i]);
                    }
                }

                return myActivatingNames.ToArray();
            }

            // Null when no character is selected, in which case SpawnSynergyElement spawns
            // nothing.
            return null;
        }
    }
}
