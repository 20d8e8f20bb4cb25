/*
 * Shows the selected profile's gold, magic stone and ruby key amounts in three text fields and
 * keeps them current through global events. Start, every later re-enable and each character spawn
 * redraw all three, while earned and paid events redraw only the named currency. Refresh reads the
 * amount from the profile's Currency and writes its digit string to the matching text.
 */
using UnityEngine;

using BeldeRen;

using ObmeRix.Data;
using TMPro;
using ObmeRix.Data.Game;

namespace ObmeRix.UserInterface {

    public class UIPlayerCurrency : XBehaviour {

        // ========== 변수 선언부 ========== //

        #region 변수 선언부

        public TextMeshProUGUI GoldText;
        public TextMeshProUGUI MagicStoneText;
        public TextMeshProUGUI MysteryKeyText;
        #endregion

        // 플레이어 정보
        public VProfile ProfileInfo {
            get {
                // Returns null when there is no GameApp instance, so Refresh can skip drawing
                // instead of asking for a profile that cannot be fetched.
                if (GameApp.Instance != null) {
                    return GameApp.GetSelectedProfile();
                }
                return null;
            }
        }


        // ========== 이벤트 제어부 ========== //

        #region 이벤트 제어부

        // ========== 이벤트 초기화 ========== //

        protected override void RegisterGlobalEvent() {
            base.RegisterGlobalEvent();
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent<CurrencyNames>.Register(GlobalEventType.CURRENCY_ERANED, OnCurrencyEraned);
            GlobalEvent<CurrencyNames>.Register(GlobalEventType.CURRENCY_PAYED, OnCurrencyPaied);
        }

        /// <summary>
        /// Removes exactly the three handlers added in RegisterGlobalEvent, so the two lists must
        /// change together.
        /// </summary>
        protected override void UnregisterGlobalEvent() {
            base.UnregisterGlobalEvent();
            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
            GlobalEvent<CurrencyNames>.Unregister(GlobalEventType.CURRENCY_ERANED, OnCurrencyEraned);
            GlobalEvent<CurrencyNames>.Unregister(GlobalEventType.CURRENCY_PAYED, OnCurrencyPaied);
        }

        // ========== 이벤트 이벤트 핸들러 ========== //

        /// <summary>
        /// 플레이어 생성 시 UI 정보 갱신
        /// </summary>
        private void OnPlayerCharacterSpawned(bool isCreatePlayer) {
            // The bool argument is ignored; any spawn redraws all three fields.
            RefreshAll();
        }

        /// <summary>
        /// 화폐가 증가되었을 때 UI 갱신 이벤트 핸들러
        /// </summary>
        /// <param name="currencyName">갱신할 화폐 이름</param>
        private void OnCurrencyEraned(CurrencyNames currencyName) {
            Refresh(currencyName);
        }

        /// <summary>
        /// 화폐가 감소되었을 때 UI 갱신 이벤트 핸들러
        /// </summary>
        /// <param name="currencyName">갱신할 화폐 이름</param>
        private void OnCurrencyPaied(CurrencyNames currencyName) {
            Refresh(currencyName);
        }
        #endregion

        public override void AutoGetComponents() {
            GoldText = this.FindComponent<TextMeshProUGUI>("Gold Text");
            MagicStoneText = this.FindComponent<TextMeshProUGUI>("MagicStone Text");
            MysteryKeyText = this.FindComponent<TextMeshProUGUI>("MysteryKey Text");
        }
        protected override void OnStart() {
            base.OnStart();
            RefreshAll();
        }

        protected override void OnEnabled() {
            base.OnEnabled();
            // The first enable comes before start and is skipped because OnStart does the initial
            // RefreshAll; each later enable redraws all three fields.
            if (IsStarted) {
                RefreshAll();
            }
        }

        /// <summary>
        /// 모두 갱신합니다.
        /// </summary>
        public void RefreshAll() {
            Refresh(CurrencyNames.Gold);
            Refresh(CurrencyNames.MagicStone);
            // The RubyKey amount is written to MysteryKeyText.
            Refresh(CurrencyNames.RubyKey);
        }

        /// <summary>
        /// 화폐 텍스트를 갱신합니다.
        /// </summary>
        public void Refresh(CurrencyNames currencyName) {
            // With no profile all texts keep their old values, and a currency other than these
            // three changes nothing.
            if (ProfileInfo != null) {
                int amount = ProfileInfo.Currency.Find(currencyName);
                if (currencyName == CurrencyNames.Gold) {
                    // The null-conditional call skips a field that AutoGetComponents did not find
                    // by name.
                    GoldText?.SetText(amount.GetDigitString(), true);
                } else if (currencyName == CurrencyNames.MagicStone) {
                    MagicStoneText?.SetText(amount.GetDigitString(), true);
                } else if (currencyName == CurrencyNames.RubyKey) {
                    MysteryKeyText?.SetText(amount.GetDigitString(), true);
                }
            }
        }
    }
}
