/*
 * One equipped-relic slot on the character screen, with two modes chosen by whether the relic
 * change popup is the centre popup. Normally, hovering shows a selection frame and a relic details
 * popup, and highlights relics that share synergies across the parent group. While the change
 * popup is open, a left click or a joystick hover asks the group to select this slot. A right
 * click on the selected, assigned slot then swaps its relic for the preview relic. Assign and
 * Unassign set the icon, grade and background sprites from the relic data.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UICharacterRelicSlot : UIItemSlotTile
    {
        public Image Background;
        public Image ActivatingSynergyFrame;
        public Image SelectFrame;
        public Image FillMaskImage;
        public Image FillImage;

        /// <summary>
        /// AutoSettingFillSprite reads both arrays with the same index, so each needs an entry at
        /// every index passed there.
        /// </summary>
        public Sprite[] FillSprites;
        public Sprite[] MaskSprites;

        private UIRelicItemDetails _relicItemDetails;
        private UICharacterRelicChangePopup _changePopup;
        private UICharacterRelicSlotGroup _group;

        /// <summary>
        /// Set by Select and cleared by Deselect. It blocks a repeat selection on left click and
        /// allows swapping on right click.
        /// </summary>
        private bool _isSelect;

        private const string EMPTY_SLOT_SPRITE_NAME = "ui_relic_slot";
        private const string EQUIP_SLOT_SPRITE_NAME = "ui_relic_slot_equip";
        private const string MAGIC_SLOT_SPRITE_NAME = "ui_relic_slot_magic";
        private const string RARE_SLOT_SPRITE_NAME = "ui_relic_slot_rare";
        private const string LEGENDARY_SLOT_SPRITE_NAME = "ui_relic_slot_legendary";

        /// <summary>
        /// Looked up among the parents on first use and cached after that.
        /// </summary>
        public UICharacterRelicSlotGroup Group => _group ?? (_group = GetComponentInParent<UICharacterRelicSlotGroup>());

        public RelicData DataRelic { get; private set; }

        /// <summary>
        /// 장착하고 있는 유물 세이브 정보
        /// </summary>
        public VRelic RelicInfo { get; private set; }

        public override void AutoGetComponents()
        {
            Background = this.FindComponent<Image>("Background");
            ActivatingSynergyFrame = this.FindComponent<Image>("Activating Synergy Frame");
            FillMaskImage = this.FindComponent<Image>("Fill Background Image/Mask");
            FillImage = this.FindComponent<Image>("Fill Background Image");
            SelectFrame = this.FindComponent<Image>("Select Frame");
        }

        public void AutoSettingFillSprite(int index)
        {
            if (FillMaskImage != null)
            {
                FillMaskImage.SetSprite(MaskSprites[index], true);
            }

            if (FillImage != null)
            {
                FillImage.SetSprite(FillSprites[index], true);
            }
        }

        protected override void Awake()
        {
            base.Awake();

            if (FillImage != null)
            {
                FillImage.CreateCloneMaterial();
            }
        }

        /// <summary>
        /// In change-popup mode, only a joystick hover over an assigned slot selects it; mouse
        /// selection comes from the left click instead. Outside that mode, hovering shows the frame
        /// and the details. When the relic data is valid, it also highlights relics that share its
        /// synergies.
        /// </summary>
        public override void OnPointerEnter()
        {
            if (TryActivateChangePopup())
            {
                if (CheckAssignRelic() && Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
                {
                    // 마우스 갱신 후 OnPointerEnter 이벤트 발생시에만 대응되도록 함.
                    Group.Select(Index);
                }
            }
            else
            {
                SpawnSelectSlotFrame(UISelectFrameTypes.BlacksmithSalvage, transform);
                SpawnItemDetails();

                // 보유한 장착 중인 유물 포함 시너지
                if (DataValidator.IsValid(DataRelic))
                {
                    Group.ShowIncludeSynergyRelicFrame(DataRelic.Synergies);
                }
            }
        }

        /// <summary>
        /// While the change popup is open, hover exit leaves the frame, the details and the synergy
        /// highlight as they are.
        /// </summary>
        public override void OnPointerExit()
        {
            if (!TryActivateChangePopup())
            {
                DespawnItemDetails();
                DespawnSelectSlotFrame();
                Group.HideSynergyRelicFrame();
            }
        }

        /// <summary>
        /// Selection goes through the group by Index rather than calling Select directly, and it is
        /// skipped when this slot is already selected.
        /// </summary>
        public override void OnPointerDownClickLeft()
        {
            base.OnPointerDownClickLeft();

            if (TryActivateChangePopup() && !_isSelect)
            {
                Group.Select(Index);
            }
        }

        /// <summary>
        /// Three conditions must all hold: a relic is assigned, the change popup is open and this
        /// slot is selected.
        /// </summary>
        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();

            if (CheckAssignRelic() && TryActivateChangePopup() && _isSelect)
            {
                SwapRelic();
            }
        }

        /// <summary>
        /// 유물 할당이 정상적으로 되어 있는지 확인합니다.
        /// </summary>
        public bool CheckAssignRelic()
        {
            return RelicInfo != null;
        }

        /// <summary>
        /// Needs RelicInfo to be set, because the event carries its name. SpawnItemDetails returns
        /// early while the change popup is open, so in that mode Select shows only the frame.
        /// </summary>
        public void Select()
        {
            _isSelect = true;
            SelectFrame.SetAlpha(1.0f);
            SpawnItemDetails();

            // 이벤트를 발생시키냐 마냐에 따라 선택된 슬롯이 다이얼 로직에 적용이 되냐 안되냐가 결정됨.
            GlobalEvent<RelicNames>.Send(GlobalEventType.ITEM_RELIC_CHANGE_SELECT, RelicInfo.Name);
        }

        public void Deselect()
        {
            _isSelect = false;
            SelectFrame.SetAlpha(0f);
            DespawnItemDetails();
        }

        /// <summary>
        /// Acts only when a character is selected and the centre popup is the relic change popup.
        /// It swaps this slot's relic with the character's preview relic, then broadcasts the relic
        /// found under the preview name.
        /// </summary>
        private void SwapRelic()
        {
            VCharacter pinfo = GameApp.GetSelectedCharacter();
            if (pinfo != null)
            {
                _changePopup = BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.CenterPopup as UICharacterRelicChangePopup;
                if (_changePopup != null)
                {
                    RelicNames previewRelicName = pinfo.Relic.PreviewRelicName;
                    Singleton<RelicCollectionManager>.Instance.SwapRelic(RelicInfo, previewRelicName);
                    GlobalEvent<VRelic>.Send(GlobalEventType.ITEM_RELIC_SWAP, pinfo.Relic.Find(previewRelicName));
                }
            }
        }

        /// <summary>
        /// A null relic is ignored and the slot keeps its state. The relic data is cloned by name,
        /// and its grade picks both the grade sprite and the background sprite.
        /// </summary>
        public void Assign(VRelic relicInfo)
        {
            if (relicInfo != null)
            {
                this.RelicInfo = relicInfo;
                DataRelic = JsonDataManager.FindRelicDataClone(this.RelicInfo.Name);

                // The slot with Index 8 does not turn on its fill image when a relic is assigned.
                if (Index != 8)
                {
                    FillImage.SetActive(true);
                }

                OnAssign();

                SetIconSprite(TSSpriteEx.GetSpriteName(relicInfo.Name));
                SetGradeSprite(DataRelic.Grade);
                SetBackgroundSprite(DataRelic.Grade);
            }
        }

        /// <summary>
        /// Clears both relic references, hides the fill image and restores the empty-slot
        /// background.
        /// </summary>
        public override void Unassign()
        {
            base.Unassign();

            RelicInfo = null;
            DataRelic = null;
            FillImage.SetActive(false);
            ResetBackgroundSprite();
        }

        public void ShowActivatingSynergy()
        {
            ActivatingSynergyFrame.SetActive(true);
        }

        public void HideActivatingSynergy()
        {
            ActivatingSynergyFrame.SetActive(false);
        }

        private void ResetBackgroundSprite()
        {
            Background.SetSprite(EMPTY_SLOT_SPRITE_NAME);
        }

        /// <summary>
        /// Magic, Rare and Legendary each have their own background. Every other grade uses the
        /// plain equip background.
        /// </summary>
        private void SetBackgroundSprite(GradeNames gradeName)
        {
            switch (gradeName)
            {
                case GradeNames.Magic:
                    Background.SetSprite(MAGIC_SLOT_SPRITE_NAME);
                    break;
                case GradeNames.Rare:
                    Background.SetSprite(RARE_SLOT_SPRITE_NAME);
                    break;
                case GradeNames.Legendary:
                    Background.SetSprite(LEGENDARY_SLOT_SPRITE_NAME);
                    break;
                default:
                {
                    Background.SetSprite(EQUIP_SLOT_SPRITE_NAME);
                    break;
                }
            }
        }

        /// <summary>
        /// Opens relic details only for an assigned slot, outside change-popup mode, and only when
        /// none is open yet. The popup is placed at the slot's anchored position plus
        /// DetailsPopupOffset.
        /// </summary>
        protected override void SpawnItemDetails()
        {
            if (!CheckAssignRelic())
            {
                return;
            }

            if (TryActivateChangePopup())
            {
                return;
            }

            if (_relicItemDetails == null)
            {
                UIDetails details = BeldeRen.XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.RelicItem);
                if (details != null)
                {
                    _relicItemDetails = details as UIRelicItemDetails;
                    _relicItemDetails.anchoredPosition3D = rectTransform.anchoredPosition3D + DetailsPopupOffset;
                    _relicItemDetails.Setup(RelicInfo.Name);
                }
            }
        }

        protected override void DespawnItemDetails()
        {
            if (_relicItemDetails != null)
            {
                _relicItemDetails.CloseWithFailure();
                _relicItemDetails = null;
            }
        }

        /// <summary>
        /// 유물교체 팝업여부를 확인하며, 팝업됬다면 true가 리턴됩니다.
        /// </summary>
        private bool TryActivateChangePopup()
        {
            if (BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.CenterPopupName == UIPopupNames.CharacterRelicChange)
            {
                return true;
            }
            return false;
        }
    }
}
