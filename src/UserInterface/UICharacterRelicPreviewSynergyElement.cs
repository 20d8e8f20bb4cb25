/*
 * Synergy list element for Preview mode that shows how a synergy's relic count would change if one
 * relic were removed. SetPreview works out the count with and without the ignored relic and writes
 * a "current ▶ preview" text, coloured by the direction of the change. When nothing changes it
 * flags the element deactive, and while deactive it skips hover, details and the scroll's
 * comparison view. Details spawned here also carry the relic selected in the relic change popup
 * when that popup is at the centre.
 */
using UnityEngine;
using UnityEngine.UI;

using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UICharacterRelicPreviewSynergyElement : UICharacterRelicSynergy
    {
        public Image DeactiveImage;

        /// <summary>
        /// Set by SetTotalSynergyCount when the count would not change; the scroll reads it to sort
        /// such elements last and to leave them out of the comparison view.
        /// </summary>
        public bool IsDeactive { get; set; }


        public override void AutoGetComponents()
        {
            DeactiveImage = this.FindComponent<Image>("Deactive Image");
        }

        public override void OnPointerEnter()
        {
            if (IsDeactive == false)
            {
                base.OnPointerEnter();
            }
        }
        public override void OnPointerExit()
        {
            if (IsDeactive == false)
            {
                base.OnPointerExit();
            }
        }

        public void SetPreview(RelicNames ignoreRelicName)
        {
            // Reset first so a reused element does not keep the flag from an earlier preview;
            // SetTotalSynergyCount may set it again.
            IsDeactive = false;

            SetTotalSynergyCount(ignoreRelicName);

            PanelIcon.SetSprite(TSSpriteEx.GetSpritePanelName(_data.Name, UIModeTypes.Default, ignoreRelicName), false);

            if (IsDeactive)
            {
                DeactiveImage.SetActive(true);
            }
            else
            {
                DeactiveImage.SetActive(false);
            }
        }

        private void SetTotalSynergyCount(RelicNames ignoreRelicName)
        {
            // Example: 3 relics carry the synergy, 1 more comes from additional sources, and the
            // ignored relic is one of the 3, so TotalCount = 4 and ignoreCount = 2 + 1 = 3; the
            // text becomes "4 ▶ 3", with the arrow part in the Decrease colour.
            int count = CharacterInfo.Relic.FindRelicSynergyCount(_data.Name);
            int addCount = CharacterInfo.Relic.GetAdditionalSynergyCount(_data.Name);
            TotalCount = count + addCount;

            //  Preview
            int ignoreCount = CharacterInfo.Relic.FindRelicSynergyCount(_data.Name,
                                         ignoreRelicName)
                            + addCount;

            string ignorePanelCountPreviewValue = string.Format(" ▶ {0}", ignoreCount);
            string ignorePanelCountPreviewValueOrigin = ignorePanelCountPreviewValue;

            if (TotalCount > ignoreCount)
            {
                ignorePanelCountPreviewValue = ColorStringEx.ToColorValueString(StringColorTypes.Decrease,
                                                     ignorePanelCountPreviewValueOrigin);
            }
            else if (TotalCount < ignoreCount)
            {
                ignorePanelCountPreviewValue = ColorStringEx.ToColorValueString(StringColorTypes.Increase,
                                                    ignorePanelCountPreviewValueOrigin);
            }
            else
            {
                // Equal counts: if the total is 1 and the preview relic itself has this synergy,
                // the text becomes "0 ▶ 1" in the Increase colour and the element stays active;
                // otherwise only the plain count is shown and the element is marked deactive.
                if (TotalCount == 1 && DetermineAddTakeSynergy())
                {
                    ignorePanelCountPreviewValue = ColorStringEx.ToColorValueString(StringColorTypes.Increase,
                                                    ignorePanelCountPreviewValueOrigin);
                    string zeroIncreaseText = string.Format("{0}{1}", 0, ignorePanelCountPreviewValue);

                    RelicCountText.SetText(zeroIncreaseText, true);
                    return;
                }

                RelicCountText.SetText(TotalCount.ToString(), true);
                IsDeactive = true;

                return;
            }

            string selectIgnorePanelCountPreviewValue = string.Format("{0}", TotalCount) +
                                                        ignorePanelCountPreviewValue;

            RelicCountText.SetText(selectIgnorePanelCountPreviewValue, true);
        }

        private bool DetermineAddTakeSynergy()
        {
            // Reports whether the relic named by the character's PreviewRelicName lists this
            // element's synergy; returns false when no valid relic data is found.
            var data = Data.JsonDataManager.FindRelicDataClone(CharacterInfo.Relic.PreviewRelicName);

            if (data.IsValid())
            {
                for (int i = 0; i < data.Synergies.Length; i++)
                {
                    if (data.Synergies[i] == this._data.Name)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        //----------------------------------------------------------------------

        protected override void SpawnDetails()
        {
            // Deactive elements never open a details panel.
            if (IsDeactive)
            {
                return;
            }

            if (_details != null)
            {
                DespawnDetails();
            }

            _details = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.RelicSynergy)
                                                                         as UIRelicSynergyDetails;

            if (_details != null)
            {
                // The details get the relic selected in the change popup, or RelicNames.None when
                // that popup is not at the centre.
                RelicNames takeRelicName = GetTakeRelicName();

                _details.Setup(UIModeTypes.Default, _data.Name, takeRelicName);
                _details.anchoredPosition3D = rectTransform.anchoredPosition3D + DetailsOffset;
            }
        }

        protected RelicNames GetTakeRelicName()
        {
            // Only the relic change popup supplies a selected relic; any other centre popup yields
            // None.
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.CenterPopupName == UIPopupNames.CharacterRelicChange)
            {
                var changePopup = XStaticBehaiour<UIManager>.Instance.PopupManager.CenterPopup
                                                             as UICharacterRelicChangePopup;
                return changePopup.RelicSlotGroup.SelectedRelicName;
            }

            return RelicNames.None;
        }
    }
}
