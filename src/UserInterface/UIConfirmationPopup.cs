/*
 * Drives a yes/no confirmation popup that serves two actions, item dismantle and skill reset,
 * chosen by ConfimationName. A caller first runs one of the two public Setup methods, which store
 * the action, bind Yes to Submit and No to Cancel, and write the description. Submit then
 * dispatches on the stored action, and both action paths end in Cancel, which despawns the top
 * window popup. Open and AutoSetting share the start index 9000 for keyboard or pad selection of
 * the buttons.
 */
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Rewired;

using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using BeldeRen;

namespace ObmeRix.UserInterface {
    /// <summary>
    /// 확인창
    /// </summary>
    public class UIConfirmationPopup : UIPopup {

        /// <summary>
        /// Chooses which action Submit runs and which text SetDescription writes; both Setup
        /// overloads assign it before anything reads it, and OnClose reads it again.
        /// </summary>
        public ConfirmationPopupNames ConfimationName;

        public XTextPro DescriptionText;
        public XButton YesButton;
        public XButton NoButton;

        private VItem _currentItemInfo;

        /// <summary>
        /// Read fresh on each access, so the cost and gold figures always reflect the profile and
        /// character selected at call time.
        /// </summary>
        private VProfile ProfileInfo { get { return GameApp.GetSelectedProfile(); } }
        private VCharacter CharacterInfo { get { return GameApp.GetSelectedCharacter(); } }

        // 팝업 자동 연결 함수
        public override void AutoGetComponents() {

            DescriptionText = this.FindComponent<XTextPro>("Rect/Description Text");
            YesButton = this.FindComponent<XButton>("Rect/#Button/Yes Button");
            NoButton = this.FindComponent<XButton>("Rect/#Button/No Button");
        }

        public override void AutoSetting() {

            // Pointer events get consecutive select indices from 9000; for example, two buttons
            // become 9000 and 9001. Open hands the same start index to the select controller, so
            // the two values must stay equal.
            int confirmationPopupStartIndex = 9000;
            for (int i = 0; i < this.PointerEvents.Length; i++) {
                this.PointerEvents[i].SelectIndex = confirmationPopupStartIndex + i;
            }
        }

        /// <summary>
        /// 팝업 창 열기
        /// </summary>
        public override void Open() {

            base.Open();

            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Open(9000, PointerEvents);
        }

        /// <summary>
        /// 분해 확인창을 셋업
        /// </summary>
        public void SetupDismantle(VItem itemInfo, ConfirmationPopupNames confirmationName) {

            ConfimationName = confirmationName;

            // Cleared first so an item from an earlier use never carries over; a null itemInfo
            // leaves it null, which makes Dismantle return early.
            _currentItemInfo = null;
            if (itemInfo != null) {
                _currentItemInfo = itemInfo;
            }

            Setup();
        }

        /// <summary>
        /// 일반 확인창을 셋업
        /// </summary>
        public void Setup(ConfirmationPopupNames confirmationName) {

            ConfimationName = confirmationName;

            Setup();
        }

        private void Setup() {

            // Both steps depend on ConfimationName, so the public Setup methods assign it before
            // calling here.
            RegisterButtonCallback();

            SetDescription();
        }

        // 버튼에 콜백 함수 등록
        private void RegisterButtonCallback() {

            YesButton.RegisterOnClickUpCallback(Submit);
            NoButton.RegisterOnClickUpCallback(Cancel);
        }

        public override void OnClose(bool result) {

            base.OnClose(result);

            // After a dismantle confirmation closes, the cursor goes back to the salvage state.
            if (ConfimationName == ConfirmationPopupNames.Dismantle) {
                Singleton<CursorManager>.Instance.SetCursor(CursorStates.Salvage);
            }
        }

        /// <summary>
        /// 수락 시
        /// </summary>
        private void Submit() {

            if (ConfimationName == ConfirmationPopupNames.Dismantle) {
                Dismantle();

            } else if (ConfimationName == ConfirmationPopupNames.ResetSkill) {
                ResetSkill();
            }
        }

        /// <summary>
        /// 설명 텍스트 설정
        /// </summary>
        private void SetDescription() {


            // For dismantle, the description keeps whatever text the prefab already holds.
            if (ConfimationName == ConfirmationPopupNames.Dismantle) {
                return;

            } else if (ConfimationName == ConfirmationPopupNames.ResetSkill) {
                var str = StringGetter.GetString(DescriptionNames.ResetAllSkill);
                var awardedPoint = CharacterInfo.Skill.GetAwardedPoint();
                // Cost is five gold per awarded skill point; for example, 12 points cost 60.
                // ResetSkill computes the same figure, so the two formulas must change together.
                var price = 5 * awardedPoint;
                var gold = ProfileInfo.Currency.Find(CurrencyNames.Gold);

                string priceString = string.Empty;

                // The third format argument is the current gold, tinted red when it is less than
                // the price.
                if (price > gold) {
                    priceString = gold.ToString().ToColorString(Color.red);
                } else {
                    priceString = gold.ToString();
                }

                var str2 = string.Format(str, awardedPoint, price, priceString);
                DescriptionText.SetText(str2);
            }
        }

        private void Dismantle() {
            // Returns without closing when the item, profile or inventory is missing; otherwise it
            // simply closes the popup.
            if (_currentItemInfo == null) { return; }

            VProfile profileInfo = GameApp.GetSelectedProfile();
            if (profileInfo == null) { return; }
            if (profileInfo.Inventory == null) { return; }

            Cancel();
        }

        private void ResetSkill() {

            // The reset and close happen only when TryUse reports enough gold; otherwise a
            // lack-of-gold warning floats up and the popup stays open.
            var awardedPoint = CharacterInfo.Skill.GetAwardedPoint();
            var price = 5 * awardedPoint;

            // 골드가 충분하다면
            if (ProfileInfo.Currency.TryUse(CurrencyNames.Gold, price)) {
                ProfileInfo.Currency.Use(CurrencyNames.Gold, price);
                CharacterInfo.Skill.ResetAllSkill(CharacterInfo.Name);
                Cancel();
            } else {
                SpawnFloatyText(SoliloquyTypes.LackOfGold.ToString(), UIFloatyMoveNames.Warning);
            }
        }

        private void Cancel() {
            // Pointer-exit on both buttons clears their hover state before the popup that owns
            // them is despawned.
            NoButton.OnPointerExit();
            YesButton.OnPointerExit();

            XStaticBehaiour<UIManager>.Instance.PopupManager.DespawnWindowFirstPopup();
        }
    }
}
