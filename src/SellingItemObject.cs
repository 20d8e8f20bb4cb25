/*
 * Base for map objects that sell something for a currency price and can reroll their candidates
 * through an NPC. A subclass supplies the candidates, the price refresh, the detail UI and the
 * save cleanup. SetPrice scales a price by the player's UseGoldRate stat and then spawns the price
 * UI. The stat listener is attached when the player character spawns and removed, together with
 * the save-data cleanup, on a stage move; UseGoldRate changes reach RefreshPrice only in between.
 * Buying checks currency in TryOperate and pays in Operate, and rerolling checks in DeterminReroll
 * and pays in Reroll.
 */
using System.Collections;
using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
namespace ObmeRix
{
    public abstract class SellingItemObject : MapObject
    {
        public Transform UIDetailPoint; 	/// <summary> 디테일UI 스폰 위치 </summary>
        public NPC RerollNPC;              /// <summary> 리롤 가능한 상인 NPC </summary>
        protected UIDetails _details;                                           /// <summary> 디테일UI </summary>
        /// <summary>
        /// ProcessWaitReroll sets this false when a reroll starts and true again after
        /// REROLL_DELAY_TIME seconds.
        /// </summary>
        protected bool _isRerolling;                                            /// <summary> 리롤 활성화 (즉시 연속 리롤 방지 대기 코루틴 종료까지 리롤 비활성화됨 </summary>
        private const float REROLL_DELAY_TIME = 0.3f;                       /// <summary> 리롤 가능 쿨타임 </summary>

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // The stat listener is attached only once a player exists, and it is detached in
            // OnMoveToStage rather than in UnregisterGlobalEvent.
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent.Register(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent.Unregister(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
        }

        private void OnPlayerCharacterSpawned(bool isCreatePlayer)
        {
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                Singleton<CharacterManager>.Instance.Player.Stat.RegisterRefreshEvent(OnRefreshStat);
            }
        }

        private void OnMoveToStage()
        {
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                Singleton<CharacterManager>.Instance.Player.Stat.UnregisterRefreshEvent(OnRefreshStat);
            }
            // Save-data cleanup is tied to leaving the stage and runs after the stat listener is
            // removed.
            UnregisterSaveData();
        }

        private void OnRefreshStat(StatNames statName, float addStatValue)
        {
            // Only a UseGoldRate change reprices; other stat refreshes are ignored.
            if (statName == StatNames.UseGoldRate)
            {
                RefreshPrice();
            }
        }

        protected abstract void UnregisterSaveData();                  /// <summary> 세이브 데이터에 저장된 아이템 후보 리스트 등의 데이터를 해제한다. </summary>

        public abstract void RefreshPrice();

        protected abstract void SpawnDetails();

        public override void Select()
        {
            base.Select();
            SpawnDetails();
        }

        public override void Deselect()
        {
            base.Deselect();
            DespawnDetails();
        }

        public override bool TryOperate(TSCharacter character = null)
        {
            if (base.TryOperate(character))
            {
                // Returns false before any currency check when CharacterInfo is null.
                if (CharacterInfo == null)
                {
                    return false;
                }
                // With too little currency, the player gets a currency soliloquy and the price UI,
                // if one exists, plays its error animation.
                if (!ProfileInfo.Currency.TryUse(CurrencyName, Price))
                {
                    UIManager.Instance.SpawnSoliloquyForCurrency(CurrencyName);
                    _priceUI?.PlayErrorAnimation();
                    return false;
                }
                return true;
            }
            return false;
        }

        public override void Operate()
        {
            base.Operate();

            // Pays with the same CurrencyName and Price that TryOperate checked; a price refresh
            // between the two calls changes the amount paid.
            ProfileInfo.Currency.Use(CurrencyName, Price);
        }

        protected abstract void PickAndSetCandidates();

        protected void SetPrice(CurrencyNames currencyName, int price)
        {
            CurrencyName = currencyName;
            Price = price;

            PlayerCharacter playerCharacter = Singleton<CharacterManager>.Instance.Player;
            if (playerCharacter != null)
            {
                // Example: a price of 100 with a UseGoldRate of 0.9 gives 90, and a price of 99
                // with a rate of 0.85 gives 84.15, floored to 84. Without a player, the unscaled
                // price stays.
                Price = Mathf.FloorToInt(Price * playerCharacter.Stat.FindValue(StatNames.UseGoldRate));
            }

            // SpawnPriceUI runs only after Price has been scaled.
            SpawnPriceUI();
        }

        public bool DeterminReroll(int rerollPrice)
        {
            // The candidate limit is checked before currency, so a player at the limit sees the
            // NPC warning dialogue and is never told about missing currency.
            if (CharacterInfo.ItemCandidates.CheckMaxFoodRerollCount(10))
            {
                SpawnWarningDialoguePopup();
                return false;
            }
            //재화 부족
            if (!ProfileInfo.Currency.TryUse(RerollNPC.Data.RerollCurrency, rerollPrice))
            {
                UIManager.Instance.SpawnSoliloquy(SoliloquyTypes.LackOfGold);
                return false;
            }
            // True only when both checks pass; Reroll itself repeats neither check.
            return true;
        }

        public void Reroll(int rerollPrice)
        {
            //리롤
            ProfileInfo.Currency.Use(RerollNPC.Data.RerollCurrency, rerollPrice);

            // The order is: pay, pick new candidates, start the short wait, then broadcast
            // ITEM_BUY_REROLL with the NPC name.
            PickAndSetCandidates();

            StartXCoroutine(ProcessWaitReroll());
            GlobalEvent<NPCNames>.Send(GlobalEventType.ITEM_BUY_REROLL, RerollNPC.NPCName);
        }

        private IEnumerator ProcessWaitReroll()
        {
            _isRerolling = false;
            yield return new WaitForSeconds(REROLL_DELAY_TIME);
            _isRerolling = true;
        }

        private void SpawnWarningDialoguePopup()
        {
            DialogueStringData[] datas = JsonDataManager.GetDialogStringData(RerollNPC.NPCName, DialogueTypes.Warning);
            // Nothing is shown when the NPC has no warning dialogue data.
            if (datas.IsValidArray())
            {
                UIDialoguePopup popup = UIManager.Instance.PopupManager.SpawnDialoguePopup<UIDialoguePopup>(UIPopupNames.Dialogue, null);
                if (popup != null)
                {
                    popup.Setup(RerollNPC, datas);
                    popup.rectTransform.anchoredPosition = Vector2.zero;
                }
            }
        }

        protected void DespawnDetails()
        {
            if (_details != null)
            {
                // Closing with failure and then clearing the reference makes a second
                // DespawnDetails call do nothing.
                _details.CloseWithFailure();
                _details = null;
            }
        }

        public override string GetInteractionString()
        {
            return JsonDataManager.FindStringClone("Buy");
        }
    }
}
