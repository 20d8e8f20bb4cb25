/*
 * A pooled HUD buff icon. Setup resolves the buff's skill and skill data, loads panel, icon and
 * max-stack sprites, and resets name, stack, duration and cover fill. Callers then push stack
 * counts, remaining duration and the max-stack icon through the public setters. Hovering spawns a
 * skill details panel placed at this item's anchored position plus DetailsOffset and closes it on
 * exit. The pool callbacks are empty, so state carries over between uses and Setup is what
 * refreshes a reused item.
 */
using ObmeRix.Data;
using ObmeRix.Resource;

using Lean.Pool;

using TMPro;

using BeldeRen;

using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// 유저 인터페이스 - 전투 유저 버프
    /// </summary>
    public class UCBuffItem : TSUIPointerEvent, IPoolable
    {
        public Image BuffPanelImage;
        public Image BuffImage;
        public Image BuffCoverImage;
        public TextMeshProUGUI BuffNameText;
        public TextMeshProUGUI BuffDurationText;
        public TextMeshProUGUI BuffStackText;

        public BuffNames Name { get; set; }
        public SkillNames SkillName { get; set; }
        public SkillData SkillData { get; set; }
        public Vector3 DetailsOffset { get; set; }
        /// <summary>
        /// When false, SetDurationText never writes, so the duration text keeps whatever
        /// ResetDurationText left in it.
        /// </summary>
        public bool ShowCoverText;

        /// <summary>
        /// Holds at most one open details panel; the sprite fields cache what the Load methods
        /// found so the Set methods and SetMaxStackSprite can apply them later.
        /// </summary>
        UISkillDetails _details;
        Sprite _panelSprite;
        Sprite _iconSprite;
        Sprite _maxStackSprite;
        Sprite _defaultIconSprite;

        public override void AutoGetComponents()
        {
            BuffPanelImage = this.FindComponent<Image>("Buff Panel Image");
            BuffImage = this.FindComponent<Image>("Buff Panel Image/Buff Image");
            BuffCoverImage = this.FindComponent<Image>("Buff Panel Image/Buff Cover Image");
            BuffNameText = this.FindComponent<TextMeshProUGUI>("Buff Name Text");
            BuffStackText = this.FindComponent<TextMeshProUGUI>("Buff Stack Text");
            BuffDurationText = this.FindComponent<TextMeshProUGUI>("Buff Duration Text");
            Selectable = GetComponentInChildren<UISelectable>();
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
        }

        public void Despawn()
        {
            // Details are closed before the object returns to the pool, so a panel cannot outlive
            // its item.
            DespawnDetials();
            ResourcesManager.Despawn(gameObject);
        }

        protected override void Awake()
        {
            base.Awake();

            // Runs before any Setup, so the captured default is the sprite BuffImage starts with,
            // and it is what SetIconSprite falls back to.
            if (BuffImage != null)
            {
                _defaultIconSprite = BuffImage.sprite;
            }
        }

        public void Setup(BuffNames buffName, int stack, int maxStack)
        {
            var buffData = ScriptableDataManager.FindBuff(buffName);

            // If the buff lookup is not valid nothing changes, and a reused item keeps its
            // previous buff's content.
            if (buffData.IsValid())
            {
                // Name, SkillName and SkillData come first because the Load methods read them, and
                // the Load methods precede the Set methods that read the cached sprites.
                Name = buffName;
                SkillName = buffData.Data.Skill;
                SkillData = JsonDataManager.FindSkillDataClone(buffData.Data.Skill);

                LoadPanelSprite();
                LoadIconSprite();
                LoadMaxStackSprite();

                SetNameText();
                SetStackText(stack, maxStack);
                ResetDurationText();
                SetPanelSprite();
                SetIconSprite();
                SetCoverFillAmount(0f);
            }
        }

        void LoadIconSprite()
        {
            // Tries the skill's own icon first. Only when that fails does it fall back, taking the
            // first name set in SkillData in the order relic, synergy, essence, item. If none is
            // set, the same skill icon name is loaded again.
            string iconName = TSSpriteEx.GetSpriteName(SkillName);
            _iconSprite = ResourcesManager.LoadSprite(iconName);
            if (_iconSprite != null)
            {
                return;
            }

            if (SkillData.IsValid())
            {
                if (SkillData.RelicName != RelicNames.None)
                {
                    iconName = TSSpriteEx.GetSpriteName(SkillData.RelicName);
                }
                else if (SkillData.SynergyName != SynergyNames.None)
                {
                    iconName = TSSpriteEx.GetSpriteName(SkillData.SynergyName);
                }
                else if (SkillData.EssenceName != EssenceNames.None)
                {
                    iconName = TSSpriteEx.GetSpriteName(SkillData.EssenceName);
                }
                else if (SkillData.ItemName != ItemNames.None)
                {
                    iconName = TSSpriteEx.GetSpriteName(SkillData.ItemName);
                }
            }
            _iconSprite = ResourcesManager.LoadSprite(iconName);
        }

        void LoadPanelSprite()
        {
            // Looks up its own clone by SkillName instead of reusing SkillData; the background
            // name depends on the skill's Use value, and an invalid lookup leaves no panel sprite.
            var skillData = JsonDataManager.FindSkillDataClone(SkillName);
            if (skillData.IsValid())
            {
                string panelName = TSSpriteEx.GetSkillBackgroundSpriteName(skillData.Use);
                _panelSprite = ResourcesManager.LoadSprite(panelName);
            }
            else
            {
                _panelSprite = null;
            }
        }

        void LoadMaxStackSprite()
        {
            // An empty max name means no max-stack sprite; a named one that fails to load falls
            // back to the normal skill icon.
            string maxStackName = TSSpriteEx.GetMaxSpriteName(SkillName);
            if (!string.IsNullOrEmpty(maxStackName))
            {
                _maxStackSprite = ResourcesManager.LoadSprite(maxStackName);

                if (_maxStackSprite == null)
                {
                    string iconName = TSSpriteEx.GetSpriteName(SkillName);
                    _maxStackSprite = ResourcesManager.LoadSprite(iconName);
                }
            }
            else
            {
                _maxStackSprite = null;
            }
        }

        void SetNameText()
        {
            if (BuffNameText != null)
            {
                BuffNameText.SetText(Name.ToString(), true);
            }
        }

        public void SetBuffDuration(float durationRate, float lastTime)
        {
            SetCoverFillAmount(durationRate);
            SetDurationText(lastTime);
        }

        void SetDurationText(float lastTime)
        {
            if (BuffDurationText != null)
            {
                if (ShowCoverText)
                {
                    // Rounds up, so 2.1 shows 3 and 0.4 shows 1; a value of 999 or more leaves the
                    // previous text in place.
                    if (lastTime < 999f)
                    {
                        var lastTimeInt = Mathf.CeilToInt(lastTime);
                        BuffDurationText.SetText(lastTimeInt.ToString(), true);
                    }
                }
            }
        }

        void ResetDurationText()
        {
            if (BuffDurationText != null)
            {
                BuffDurationText.ResetText();
            }
        }

        public void SetStackText(int stack, int maxStack)
        {
            if (BuffStackText != null)
            {
                // Stack 3 with maxStack 5 shows 3; stack 1, or maxStack 0, clears the text.
                if (stack > 1 && maxStack > 0)
                {
                    BuffStackText.SetText(stack.ToString(), true);
                }
                else
                {
                    BuffStackText.SetText(string.Empty, true);
                }
            }
        }

        public void SetMaxStackSprite()
        {
            // Replaces the icon on BuffImage; only Setup puts the normal icon back, since
            // SetIconSprite is private and called only from Setup.
            if (BuffImage != null && _maxStackSprite != null)
            {
                BuffImage.SetSprite(_maxStackSprite, false);
            }
        }
        void SetIconSprite()
        {
            if (BuffImage != null)
            {
                if (_iconSprite != null)
                {
                    // Relic icons are set with false as the second argument and forced to 96 by
                    // 96; other icons pass true. With no icon loaded, the Awake sprite is
                    // restored, which also removes a max-stack sprite left from earlier use.
                    if (SkillData.IsValid() && SkillData.RelicName != RelicNames.None)
                    {
                        BuffImage.SetSprite(_iconSprite, false);
                        BuffImage.rectTransform.sizeDelta = Vector2.one * 96f;
                    }
                    else
                    {
                        BuffImage.SetSprite(_iconSprite, true);
                    }
                }
                else
                {
                    BuffImage.SetSprite(_defaultIconSprite, true);
                }
            }
        }

        void SetPanelSprite()
        {
            if (BuffPanelImage != null)
            {
                BuffPanelImage.SetSprite(_panelSprite, true);
            }
        }

        void SetCoverFillAmount(float fillAmount)
        {
            if (BuffCoverImage != null)
            {
                BuffCoverImage.fillAmount = fillAmount;
            }
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            SpawnDetails();

            if (BuffImage != null)
            {
                BuffImage.SetHitEffect(true);
            }
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();

            DespawnDetials();

            if (BuffImage != null)
            {
                BuffImage.SetHitEffect(false);
            }
        }

        public void SpawnDetails()
        {
            // Closing first leaves _details null at the check, so each call opens a fresh panel
            // and the old one never lingers.
            DespawnDetials();
            if (_details == null)
            {
                UIDetails newDetails;
                newDetails = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnDetails(UIDetailsNames.CharacterSkill);

                if (newDetails != null)
                {
                    _details = newDetails as UISkillDetails;
                    _details.Setup(SkillName);
                    // The offset is added to this item's own anchored position, so the panel moves
                    // with where the item sits in its parent.
                    _details.anchoredPosition3D = rectTransform.anchoredPosition3D + DetailsOffset;
                }
            }
        }

        public void DespawnDetials()
        {
            if (_details != null)
            {
                // Clearing the field after closing keeps a second call from closing the same panel
                // again.
                _details.CloseWithFailure();
                _details = null;
            }
        }
    }
}
