/*
 * Base element of the synergy list: shows one synergy's panel, icon, name and relic count, and
 * reacts to hover. Setup loads the synergy data and fills the visuals and TotalCount only when
 * that data is valid; the scroll sorts by TotalCount. On pointer enter the element spawns a
 * details panel on the next frame, draws the select frame and highlights the item popup's relic
 * slots that carry this synergy. Pointer exit undoes all three. Subclasses override Setup and
 * SpawnDetails to add their own behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

using Lean.Pool;

using BeldeRen;

using ObmeRix.Resource;

namespace ObmeRix.UserInterface
{
    public class UICharacterRelicSynergy : TSUIPointerEvent, IPoolable
    {
        /// <summary>
        /// Added to the element's anchored position to place the details panel.
        /// </summary>
        public Vector3 DetailsOffset = new Vector3(420f, 900f);

        public Image PanelIcon;
        public Image SynergyIcon;
        public TextMeshProUGUI RelicCountText;
        public UILocalizedText NameText;
        public UICharacterRelicSynergyScroll SynergyScroll;

        /// <summary>
        /// Written by StringGetter.GetCountString through its ref argument, or by the preview
        /// subclass; the scroll orders elements by this value.
        /// </summary>
        public int TotalCount;

        /// <summary>
        /// Holds at most one panel per element; DespawnDetails closes it and clears the reference.
        /// </summary>
        protected UIRelicSynergyDetails _details;
        protected Data.RelicSynergyData _data;

        public RelicSynergyNames Name { get; set; }

        public Data.VCharacter CharacterInfo => GameApp.GetSelectedCharacter();


        public override void AutoGetComponents()
        {
            PanelIcon = this.FindComponent<Image>("Panel Icon");
            SynergyIcon = this.FindComponent<Image>("Synergy Icon");
            RelicCountText = this.FindComponent<TextMeshProUGUI>("Relic Count Text");
            NameText = this.FindComponent<UILocalizedText>("Name Text");
        }

        public void OnDespawn()
        {
        }
        public void OnSpawn()
        {
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            CoroutineNextFrame(SpawnDetails);

            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, transform, transform);
            ActivatingSynergyRelic();
        }
        public override void OnPointerExit()
        {
            base.OnPointerExit();

            DespawnDetails();

            DespawnSelectSlotFrame();
            HideSynergyRelic();
        }

        /// <summary>
        /// Acts only when the centre popup is a UICharacterItemPopup; with any other centre popup
        /// the cast gives null and no slot is highlighted.
        /// </summary>
        private void ActivatingSynergyRelic()
        {
            var popup = XStaticBehaiour<UIManager>.Instance.PopupManager.CenterPopup
                                                        as UICharacterItemPopup;

            if (popup != null)
            {
                popup.RelicSlotGroup.ShowIncludeSynergyRelicFrame(this.Name);
            }
        }
        private void HideSynergyRelic()
        {
            var popup = XStaticBehaiour<UIManager>.Instance.PopupManager.CenterPopup
                                                        as UICharacterItemPopup;

            if (popup != null)
            {
                popup.RelicSlotGroup.HideSynergyRelicFrame();
            }
        }

        public void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        public virtual void Setup(RelicSynergyNames synergyName)
        {
            _data = Data.JsonDataManager.FindRelicSynergyDataClone(synergyName);

            if (_data.IsValid())
            {
                Name = _data.Name;

                SetPanelSprite();
                SetSynergySprite();
                SetNameText();
                SetRelicCountText();
            }
        }

        /// <summary>
        /// Navigation indices: index 3 gives SelectIndex 2203, up 2202 and down 2204; the first
        /// element's up is 0, and right is 2000 for every element set here.
        /// </summary>
        public void SetSelectIndex(int index)
        {
            SelectIndex = 2200 + index;

            if (index != 0)
            {
                SelectUpIndex = SelectIndex - 1;
            }
            else
            {
                SelectUpIndex = 0;
            }

            SelectDownIndex = SelectIndex + 1;

            SelectRightIndex = 2000;
        }
        /// <summary>
        /// Same numbering for the last element, except that down is 0 because there is no next
        /// element.
        /// </summary>
        public void SetLastSelectIndex(int index)
        {
            SelectIndex = 2200 + index;
            SelectUpIndex = SelectIndex - 1;

            SelectDownIndex = 0;

            SelectRightIndex = 2000;
        }

        //----------------------------------------------------------------------

        private void SetPanelSprite()
        {
            PanelIcon.SetSprite(TSSpriteEx.GetSpritePanelName(_data.Name, UIModeTypes.Default, RelicNames.None), false);
        }
        private void SetSynergySprite()
        {
            SynergyIcon.SetSprite(TSSpriteEx.GetSpriteName(_data.Name), true);
        }

        private void SetRelicCountText()
        {
            if (RelicCountText != null)
            {
                // Besides building the text, this call writes TotalCount through the ref argument,
                // so sorting depends on it having run.
                string synergyCountString = StringGetter.GetCountString(_data.Name, RelicCountText.fontSize, ref TotalCount);
                RelicCountText.SetText(synergyCountString, true);
            }
        }
        private void SetNameText()
        {
            if (NameText != null)
            {
                NameText.SetText(StringGetter.GetString(_data.Name));
            }
        }

        protected virtual void SpawnDetails()
        {
            if (_details != null)
            {
                DespawnDetails();
            }

            _details = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.RelicSynergy)
                                                                            as UIRelicSynergyDetails;

            if (_details != null)
            {
                _details.Setup(UIModeTypes.Default, _data.Name);

                // Adds the content's vertical offset to the element's anchored position, which is
                // measured inside the scrolled content.
                float scrollPosition = 0f;

                if (SynergyScroll != null)
                {
                    scrollPosition = SynergyScroll.Content.anchoredPosition3D.y;
                }

                _details.anchoredPosition3D = rectTransform.anchoredPosition3D + DetailsOffset 
                                            + new Vector3(0f, scrollPosition);
            }
        }

        protected void DespawnDetails()
        {
            if (_details != null)
            {
                // Closed with CloseWithFailure, and the reference is cleared so the next spawn
                // starts fresh.
                _details.CloseWithFailure();
                _details = null;
            }
        }
    }
}
