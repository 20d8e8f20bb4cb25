/*
 * Offers one elixir for sale at a camp. It can be bought or rerolled through an NPC's global
 * event. On activation it reuses the elixir stored in the character's item candidates. If none is
 * stored, it picks one through the selected character's recipe and registers it, so later
 * activations show the same offer until it is bought or a stage change clears it. TryOperate
 * checks that the price can be paid. Operate then spends it, grants the elixir, drops the stored
 * candidate, saves and locks. Rerolls are refused once the count check with limit 10 passes, and
 * are throttled by a 0.3 second flag coroutine.
 */
using System.Collections;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {
    public class ElixirForSale : MapObject {
        public Transform UIDetailPoint;
        /// <summary>
        /// NPC that supplies the reroll currency and the name used when picking. Its appearance
        /// also gates activation.
        /// </summary>
        public NPC RerollNPC;

        private UIIngameElixirDetails _details;
        private ElixirData _elixirData;
        /// <summary>
        /// Previous pick, passed to PickElixir. It is updated only when the picked elixir's data is
        /// valid.
        /// </summary>
        private ElixirNames _lastElixirName;

        /// <summary>
        /// True while a reroll may proceed. Each paid reroll clears it for REROLL_DELAY_TIME.
        /// </summary>
        private bool _isRerolling = true;
        private const float REROLL_DELAY_TIME = 0.3f;

        public override void AutoGetComponents() {
            UIDetailPoint = this.FindComponent<Transform>("#Point/UIDetailPoint");
        }

        protected override void RegisterGlobalEvent() {
            base.RegisterGlobalEvent();

            GlobalEvent<int>.Register(GlobalEventType.NPC_INTERACTION_ELIXIR_REROLL, OnReroll);
            GlobalEvent.Register(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
        }

        protected override void UnregisterGlobalEvent() {
            base.UnregisterGlobalEvent();

            GlobalEvent<int>.Unregister(GlobalEventType.NPC_INTERACTION_ELIXIR_REROLL, OnReroll);
            GlobalEvent.Unregister(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
        }

        private void OnReroll(int rerollPrice) {
            Reroll(rerollPrice);
        }

        private void OnMoveToStage() {
            // Leaving the stage clears the stored offer, so the next activation picks a new
            // elixir.
            CharacterInfo.ItemCandidates.ClearElixirForSale();
        }

        public override bool DetermineActivate() {
            return RerollNPC.DetermineAppear() &&
                   base.DetermineActivate();
        }

        public override void Activate() {
            base.Activate();
            Initialize();
        }

        private void Initialize() {
            // A stored candidate takes priority. A fresh random pick happens only when nothing is
            // stored.
            if (!TryLoadCandidate()) {
                PickAndSetCandidate();
            }
        }

        private bool TryLoadCandidate() {
            if (CharacterInfo.ItemCandidates.ContainsElixirForSale()) {
                // Only the first stored name is read.
                var elixirName = CharacterInfo.ItemCandidates.ElixirForSale.FindNameAt<ElixirNames>(0);
                Log.Info(LogTags.Elixir, string.Format("캠프에 판매하는 비약이 설정되어있습니다. 비약({0}, {1})를 불러옵니다.",
                    StringGetter.GetString(elixirName), elixirName));

                Setup(elixirName);
                return true;
            }

            return false;
        }

        private void PickAndSetCandidate() {
            var character = ProfileInfo.GetSelectedCharacter();

            if (character != null) {
                var elixirName = character.Recipe.PickElixir(RerollNPC.NPCName, _lastElixirName);
                Log.Info(LogTags.Elixir, string.Format("캠프에 판매하는 비약를 무작위로 선정합니다. 비약({0}, {1}).",
                    StringGetter.GetString(elixirName), elixirName));

                Setup(elixirName);
                // Registered after Setup, even when Setup locked the object because the elixir's
                // data was missing.
                CharacterInfo.ItemCandidates.RegisterElixirForSale(elixirName);
            }
        }

        public void Setup(ElixirNames elixirName) {
            // A locked object, for example one already bought, is reopened so the new offer can be
            // used again.
            if (IsLocked) {
                IsOperated = false;
                Unlock();
            }

            PlaySpawnTriggerAnimation();

            _elixirData = JsonDataManager.FindElixirDataClone(elixirName);
            // Missing data logs a warning and locks the object; sprite, price and _lastElixirName
            // are left unchanged.
            if (_elixirData.IsValid()) {
                SetSprite();
                RefreshPrice();

                _lastElixirName = elixirName;
            } else {
                Log.Warning(LogTags.Elixir, string.Format("비약({0})의 데이터를 찾을 수 없습니다.", elixirName));

                Lock();
            }
        }

        private void SetSprite() {
            if (_elixirData.Name != ElixirNames.None) {
                if (Renderer != null) {
                    string spriteName = _elixirData.Name.GetSpriteName();
                    if (TSSpriteRendererEx.TrySetSprite(Renderer, spriteName)) {
                        PlaySpawnAnimation();
                    } else {
                        Log.Warning(LogTags.Elixir, string.Format("비약({0})의 스프라이트({1})를 찾을 수 없습니다.", _elixirData.Name, spriteName));
                    }
                }
            }
        }

        public override void Select() {
            base.Select();
            SpawnDetails();
        }

        public override void Deselect() {
            base.Deselect();
            DespawnDetails();
        }

        public override bool TryOperate(TSCharacter character = null) {
            if (!base.TryOperate(character))
                return false;
            if (!_elixirData.IsValid())
                return false;
            // When the price cannot be paid, a currency soliloquy and the price UI error animation
            // play and the purchase stops. The deduction itself happens later in Operate through
            // Use.
            if (!ProfileInfo.Currency.TryUse(CurrencyName, _elixirData.Price)) {
                XStaticBehaiour<UIManager>.Instance.SpawnSoliloquyForCurrency(CurrencyName);
                _priceUI?.PlayErrorAnimation();
                return false;
            }

            return true;
        }

        public override void Operate() {
            base.Operate();

            Log.Info(LogTags.Elixir,
                string.Format("비약({0}, {1})를 구매합니다.", StringGetter.GetString(_elixirData.Name), _elixirData.Name));

            // Price equals _elixirData.Price, set by RefreshPrice, which is the same amount
            // TryOperate checked.
            ProfileInfo.Currency.Use(CurrencyName, Price);
            CharacterInfo.Elixir.AddElixir(_elixirData, Price);
            CharacterInfo.ItemCandidates.UnregisterElixirForSale();
            // Saves right after the candidate is unregistered, so the bought elixir is not offered
            // again on load.
            GameApp.Instance.SaveGameData();
            Lock();
        }

        private void SpawnDetails() {
            DespawnDetails();

            if (_elixirData.IsValid()) {
                _details = ResourcesManager.SpawnIngameDetails(UIDetailsNames.IngameElixir, UIDetailPoint) as
                    UIIngameElixirDetails;
                if (_details != null) {
                    _details.Setup(_elixirData.Name);
                }
            }
        }

        protected void DespawnDetails() {
            // The reference is cleared after closing, so a repeated call does nothing.
            if (_details != null) {
                _details.CloseWithFailure();
                _details = null;
            }
        }

        private void RefreshPrice() {
            if (_elixirData.IsValid()) {
                CurrencyName = _elixirData.Currency;
                Price = _elixirData.Price;
                Log.Info(LogTags.Elixir,
                    string.Format("비약({0}, {1})의 가격({2})을 설정합니다.", StringGetter.GetString(_elixirData.Name), _elixirData.Name,
                        Price.ToSelectString()));

                SpawnPriceUI();
            }
        }

        public void Reroll(int rerollPrice) {
            // Once the reroll count check with limit 10 reports true, a warning dialogue is shown
            // instead and nothing is charged.
            if (CharacterInfo.ItemCandidates.CheckMaxElixirRerollCount(10)) {
                SpawnWarningDialoguePopup();
                return;
            }

            // Requests that arrive during the delay window are dropped without any message.
            if (_isRerolling) {
                Log.Info(LogTags.Elixir,
                    string.Format("비약({0}, {1})를 갱신합니다.", StringGetter.GetString(_elixirData.Name), _elixirData.Name));

                // Order on success: charge, pick a new elixir, start the delay, count the reroll,
                // then notify listeners with the NPC name.
                if (ProfileInfo.Currency.TryUse(RerollNPC.Data.RerollCurrency, rerollPrice)) {
                    ProfileInfo.Currency.Use(RerollNPC.Data.RerollCurrency, rerollPrice);
                    PickAndSetCandidate();

                    StartXCoroutine(ProcessWaitReroll());

                    CharacterInfo.ItemCandidates.AddElixirRerollCount();

                    GlobalEvent<NPCNames>.Send(GlobalEventType.ITEM_BUY_REROLL, RerollNPC.NPCName);
                } else {
                    XStaticBehaiour<UIManager>.Instance.SpawnSoliloquyForCurrency(RerollNPC.Data.RerollCurrency);
                }
            }
        }

        private void SpawnWarningDialoguePopup() {
            DialogueStringData[] dialogueStringDatas = JsonDataManager.GetDialogStringData(RerollNPC.NPCName, DialogueTypes.Warning);
            if (dialogueStringDatas.IsValidArray()) {
                UIDialoguePopup uiPopup = XStaticBehaiour<UIManager>.Instance.PopupManager.
                    SpawnDialoguePopup<UIDialoguePopup>(UIPopupNames.Dialogue);
                if (uiPopup != null) {
                    uiPopup.Setup(RerollNPC, dialogueStringDatas);
                    // Centers the popup on its anchor.
                    uiPopup.rectTransform.anchoredPosition = Vector2.zero;
                }
            }
        }

        private IEnumerator ProcessWaitReroll() {
            // Worked example: two reroll events 0.1 seconds apart. The first runs and clears the
            // flag, the second finds it false and is ignored, and rerolls are accepted again after
            // 0.3 seconds.
            _isRerolling = false;
            yield return new WaitForSeconds(REROLL_DELAY_TIME);
            _isRerolling = true;
        }

        public override string GetInteractionString() {
            return JsonDataManager.FindStringClone("Buy");
        }
    }
}
