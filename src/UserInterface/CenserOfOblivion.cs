/*
 * Sells a skill reset: operating it pays back half of what CharacterInfo.Skill.ExchangePaidSkills
 * returns, rounded, in the object's currency, then resets all skills and locks the object.
 * Visibility needs the optional condition quest to be completed. RefreshPrice uses the same check
 * to choose between a 500 gold price and no currency at all. The refund amount is cached in
 * _returnPrice. It is recalculated on initialization, whenever the global add-skill event fires,
 * and again just before Operate pays it out. The details panel and the floaty text read that
 * cached value.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using Sirenix.OdinInspector;

namespace ObmeRix.UserInterface {
    public class CenserOfOblivion : SellingItemObject {
        [TitleGroup("Quest", order: 4)]

        public QuestNames ConditionQuestName;

        /// <summary>
        /// String form of ConditionQuestName. OnValidate converts it back into the enum, so the
        /// string decides the value after each validation. AutoSetting writes the enum's name into
        /// it.
        /// </summary>
        public string ConditionQuestNameString;

        /// <summary>
        /// Refund paid by Operate and shown by the details panel and the floaty text. It stays at
        /// its previous value when CharacterInfo is null.
        /// </summary>
        private int _returnPrice;

        public override void AutoSetting() {
            if (ConditionQuestName != QuestNames.None) {
                ConditionQuestNameString = ConditionQuestName.ToString();
            }
        }

        protected override void OnValidate() {
            base.OnValidate();
            TSEnumEx.ConvertTo(ref ConditionQuestName, ConditionQuestNameString);
        }

        public override void Initialization() {
            // When skills are already reset, the object removes itself instead of setting up.
            if (CharacterInfo.Skill.IsResetSkill) {
                Despawn();
            } else {
                base.Initialization();

                SetupReturnPrice();
                RefreshPrice();

                // RefreshPrice sets CurrencyName to None while the quest is incomplete, so no
                // price UI is spawned in that case.
                if (CurrencyName != CurrencyNames.None) {
                    SpawnPriceUI();
                }
            }
        }

        protected override void RegisterGlobalEvent() {
            base.RegisterGlobalEvent();

            // Keeps the cached refund current when a skill is added while this object is alive.
            GlobalEvent<SkillNames, int>.Register(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL,
                OnAddCharacterSkill);
        }

        protected override void UnregisterGlobalEvent() {
            base.UnregisterGlobalEvent();

            GlobalEvent<SkillNames, int>.Unregister(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL,
                OnAddCharacterSkill);
        }

        private void OnAddCharacterSkill(SkillNames skillName, int skillLevel) {
            SetupReturnPrice();
        }

        /// <summary>
        /// Returns true when no quest condition is configured, or when that quest is completed.
        /// </summary>
        protected bool IsCompletedQuest() {
            if (ConditionQuestName != QuestNames.None) {
                if (!ProfileInfo.Quest.IsCompleted(ConditionQuestName)) {
                    return false;
                }
            }

            return true;
        }

        public override bool DetermineActivate() {
            if (!IsCompletedQuest()) {
                return false;
            }

            return base.DetermineActivate();
        }

        public override void Select() {
            base.Select();
            SpawnDetails();
        }

        public override void Deselect() {
            base.Deselect();
            DespawnDetails();
        }

        public override void Operate() {
            base.Operate();

            // Recalculated here so the payout matches the skills held at the moment of use.
            SetupReturnPrice();

            SpawnPriceFloatyText();
            // The refund is computed and paid before ResetAllSkill runs.
            ProfileInfo.Currency.Add(CurrencyName, _returnPrice);
            CharacterInfo.Skill.ResetAllSkill(CharacterInfo.Name);
            DespawnPriceUI();

            Deselect();
            Lock();

            VFXManager.Spawn("fx_berserker_promotion", Singleton<CharacterManager>.Instance.Player.localPosition, true);
        }

        private void SpawnPriceFloatyText() {
            var formatKey = JsonDataManager.FindStringClone("GoldFormat");

            UIFloatyText floatyText = ResourcesManager.SpawnFloatyText(
                "+" + string.Format(formatKey, _returnPrice.GetDigitString()),
                        UIFloatyMoveNames.Gold, UIInteractionPoint);
            if (floatyText != null) {
                floatyText.StartMove();
            }
        }

        public override string GetInteractionString() {
            return JsonDataManager.FindStringClone("ResetSkill");
        }

        private void SetupReturnPrice() {
            if (CharacterInfo != null) {
                _returnPrice = CharacterInfo.Skill.ExchangePaidSkills();
                // Worked example: 303 becomes 151.5 and rounds to 152. Mathf.RoundToInt rounds
                // halves to even, so 301 becomes 150.5 and rounds to 150.
                _returnPrice = Mathf.RoundToInt(_returnPrice * 0.5f);
            }
        }

        protected override void SpawnDetails() {
            DespawnDetails();

            _details = ResourcesManager.SpawnIngameDetails(UIDetailsNames.IngameItem, UIDetailPoint);
            if (_details != null) {
                var itemDetails = _details as UIIngameItemDetails;

                // A zero refund is shown in the disabled style; any other amount uses the select
                // style.
                if (_returnPrice == 0) {
                    itemDetails.Setup(ItemNames.CenserOfOblivion, new string[] { _returnPrice.ToDisableString() });
                } else {
                    itemDetails.Setup(ItemNames.CenserOfOblivion, new string[] { _returnPrice.ToSelectString() });
                }
            }
        }

        /// <summary>
        /// Overridden to do nothing, because this object always offers the same item.
        /// </summary>
        protected override void PickAndSetCandidates() {
        }

        protected override void UnregisterSaveData() {
        }

        /// <summary>
        /// The price depends only on the quest: 500 gold when it is completed, otherwise no
        /// currency and a price of 0.
        /// </summary>
        public override void RefreshPrice() {
            if (IsCompletedQuest()) {
                CurrencyName = CurrencyNames.Gold;
                Price = 500;
            } else {
                CurrencyName = CurrencyNames.None;
                Price = 0;
            }
        }
    }
}
