/*
 * Buys an engraving with magic stones for the slot picked in the parent engraving popup. A click
 * checks that a stat slot is chosen and that the price is affordable, spends the stones, records
 * the engraving count, opens the confirm popup for that item and slot, and saves the game.
 * Hovering shows the salvage-style select frame.
 */
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine.EventSystems;

namespace ObmeRix.UserInterface {
    public class UIItemEngravingButton : TSUIPointerEventButton {

        public UIItemEngravingPopup Popup;


        private VProfile ProfileInfo { get { return GameApp.GetSelectedProfile(); } }

        // 팝업 자동 연결 함수
        public override void AutoGetComponents() {

            Popup = this.FindFirstParentComponent<UIItemEngravingPopup>();
        }

        public override void OnPointerEnter() {
            base.OnPointerEnter();

            SpawnSelectSlotFrame(UISelectFrameTypes.BlacksmithSalvage, transform);
        }

        public override void OnPointerExit() {
            base.OnPointerExit();

            DespawnSelectSlotFrame();
        }

        public override void CallClickEvent() {

            // -1 means no stat slot is picked, so the click does nothing.
            if (Popup.SelectStatIndex != -1) {
                GameApp.GetSelectedCharacter();

                // Stones are spent and the count recorded only when TryUse reports enough magic
                // stones; otherwise the click has no effect.
                if (ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, Popup.Price)) {

                    ProfileInfo.Currency.Use(CurrencyNames.MagicStone, Popup.Price);
                    Popup.AssingedItem.StatOptions.SetEngravingCount();

                    UIPopup newPopup = XStaticBehaiour<UIManager>.Instance.PopupManager.SpawnWindowFirstPopup(UIPopupNames.ItemEngravingConfirm);
                    if (newPopup != null) {
                        UIItemEngravingConfirmPopup uiIec = newPopup as UIItemEngravingConfirmPopup;
                        if (uiIec != null) {
                            uiIec.Setup(Popup.AssingedItem, Popup.SelectStatIndex);
                        }
                    }

                    // The save happens right after the stones are spent, so the cost persists even
                    // if the confirm popup later closes without changing the option.
                    GameApp.Instance.SaveGameData();
                }
            }
        }
    }
}
