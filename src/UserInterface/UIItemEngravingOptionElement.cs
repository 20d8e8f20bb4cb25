/*
 * A pooled, selectable slot that shows one item sub option with its value and min-max range, or a
 * no-change entry with no option. Setup or SetupNoChange fill it, SetSelectIndex places it in the
 * select controller's index chain, and a click sends its Index through a global event to whichever
 * engraving popup listens. Despawn resets the lock state and ChangeIndex before returning the
 * object to the pool.
 */
using System;
using System.Text;
using UnityEngine.UI;
using DG.Tweening;
using Lean.Pool;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ObmeRix.UserInterface {
    /// <summary>
    /// 장비 아이템이 가진 옵션 각인창의 개별 옵션 슬롯
    /// </summary>
    public class UIItemEngravingOptionElement : TSUIPointerEventButton, IPoolable {

        public Image SelectBackground;
        public UILocalizedText ValueText;
        public UILocalizedText RangeText;

        /// <summary>
        /// Set by the setup methods and decides whether Select may show the background; Setup
        /// defaults it to false, so elements built without the flag never show it.
        /// </summary>
        private bool _selectBackground = false;

        /// <summary>
        /// 인덱스 : materialIndex가 아님
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// 바꾸고자 하는 옵션의 인덱스
        /// </summary>
        public int ChangeIndex { get; set; }

        public ItemOption ItemOption { get; set; }

        public bool IsNoChangeElement { get; set; }


        /// <summary>
        /// Both need a non-null ItemOption; the no-change element has none, which is why the text
        /// methods check IsNoChangeElement before reading them.
        /// </summary>
        public StatNames Name { get { return ItemOption.Name; } }
        public float Value { get { return ItemOption.Value; } }

        // 자동 연결 함수
        public override void AutoGetComponents() {
            SelectBackground = this.FindComponent<Image>("Select Background");
            ValueText = this.FindComponent<UILocalizedText>("Value Text");
            RangeText = this.FindComponent<UILocalizedText>("Range Text");
        }

        public void OnSpawn() { }
        public void OnDespawn() { }

        /// <summary>
        /// Clear runs before the object goes back to the pool, so a reused element comes back
        /// unlocked with ChangeIndex -1.
        /// </summary>
        public void Despawn() {
            Clear();
            ResourcesManager.Despawn(gameObject);
        }

        public override void Clear() {
            base.Clear();

            Unlock();
            ChangeIndex = -1;
        }

        public override void OnPointerEnter() {
            base.OnPointerEnter();

            SpawnSelectSlotFrame(UISelectFrameTypes.BlacksmithSalvage, transform);
        }

        public override void OnPointerExit() {
            base.OnPointerExit();

            DespawnSelectSlotFrame();
        }

        public void Setup(ItemOption itemOption, int index, bool showSelectBackground = false) {
            Index = index;
            ItemOption = itemOption;

            SelectBackground.SetActive(false);
            _selectBackground = showSelectBackground;
            IsNoChangeElement = false;

            SetValueText();
            SetRangeText();
        }

        public void SetSelectIndex(int startIndex) {
            // Neighbours are the previous and next indices; for example, start 3000 with Index 1
            // gives 3001, up 3000 and down 3002. The controller is then refreshed so it picks up
            // the new index.
            SelectIndex = (startIndex + Index);
            SelectUpIndex = (SelectIndex - 1);
            SelectDownIndex = (SelectIndex + 1);

            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.RefreshActivatePointerEvent(this);
        }

        public void SetupNoChange() {
            ItemOption = null;

            SelectBackground.SetActive(false);
            _selectBackground = true;
            IsNoChangeElement = true;

            SetValueText();
            SetRangeText();
        }

        public override void CallClickEvent() {
            // Reports only Index; the listening popup decides what selecting it means.
            GlobalEvent<int>.Send(GlobalEventType.ITEM_ENGRAVING_SELECT_OPTION, Index);
        }

        public override void Select() {
            base.Select();

            if (_selectBackground) {
                SelectBackground.SetActive(true);
            }
        }

        public override void Unselect() {
            base.Unselect();
            // Unselect always hides the background, whatever _selectBackground is set to.
            SelectBackground.SetActive(false);
        }

        private void SetValueText() {
            if (IsNoChangeElement) {
                ValueText.SetText(JsonDataManager.FindStringClone("NoChange"));

            } else {
                StringBuilder sb = UIDetailsString.GetBaseStatStringBuilder(StringGetter.GetItemOptionString(Name, Value));
                sb.Replace("\n", "");
                ValueText.SetText(sb.ToString());
            }
        }

        private void SetRangeText() {
            if (IsNoChangeElement) {
                RangeText.SetText(string.Empty);

            } else {
                // The range text comes from the option's own minimum and maximum values.
                string range = ValueStringEx.GetRangeString(Name, ItemOption.MinValue, ItemOption.MaxValue);
                RangeText.SetText(range);
            }
        }
    }
}
