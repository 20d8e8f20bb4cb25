/*
 * Offers new values for one sub option of an item. Setup clears earlier elements, shows the
 * current option, spawns two freshly rolled options plus a no-change entry, and moves selection to
 * 3000. Clicks on elements arrive as a global event carrying the element's Index; Select
 * highlights that element and stores its option, and the first pick unlocks the confirm button,
 * which reads SelectedOption and ChangeIndex. Closing returns control to the left popup.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {

    /// <summary>
    /// 장비 아이템이 가진 서브 옵션 각인창
    /// </summary>
    public class UIItemEngravingConfirmPopup : UIPopup {

        /// <summary>
        /// Elements are added in Index order, so a list position equals the index that a clicked
        /// element sends.
        /// </summary>
        private List<UIItemEngravingOptionElement> _elements = new List<UIItemEngravingOptionElement>();

        public RectTransform LayoutGroup;

        public UILocalizedText BeforeOptionText;
        
        public UIItemEngravingConfirmButton ConfirmButton;

        /// <summary>
        /// Holds -1 after Clear until Setup assigns the sub option slot being replaced.
        /// </summary>
        public int ChangeIndex { get; set; }

        public VItem ItemInfo { get; set; }

        /// <summary>
        /// 선택된 옵션 (null일수 있음 - 변경을 취소했을 때)
        /// </summary>
        public ItemOption SelectedOption { get; set; }


        // 팝업 자동 연결 함수
        public override void AutoGetComponents() {

            BeforeOptionText = this.FindComponent<UILocalizedText>("Rect/Before Option Text");
            LayoutGroup = this.FindComponent<RectTransform>("Rect/#LayoutGroup");
            ConfirmButton = GetComponentInChildren<UIItemEngravingConfirmButton>();
        }

        protected override void RegisterGlobalEvent() {
            base.RegisterGlobalEvent();

            // Clicks on option elements arrive here as their Index; registration follows the
            // popup's own register and unregister cycle.
            GlobalEvent<int>.Register(GlobalEventType.ITEM_ENGRAVING_SELECT_OPTION, SelectOption);
        }
        protected override void UnregisterGlobalEvent() {
            base.UnregisterGlobalEvent();

            GlobalEvent<int>.Unregister(GlobalEventType.ITEM_ENGRAVING_SELECT_OPTION, SelectOption);
        }

        public void SelectOption(int index) {
            // Reacts only while a window-first popup exists, and unlocks the confirm button once a
            // choice is made.
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.WindowFirstPopup != null) {
                Select(index);
                ConfirmButton.Unlock();
            }
        }

        public void Select(int index) {
            if (DataValidator.IsValid<UIItemEngravingOptionElement>(_elements)) {
                for (int i = 0; i < _elements.Count; i++) {
                    // 선택
                    if (index == i) {
                        // The picked element's option becomes SelectedOption; the no-change
                        // element has none, so the selection becomes null and confirming leaves
                        // the item as it is.
                        _elements[i].Select();
                        if (_elements[i].ItemOption != null) {
                            SelectedOption = _elements[i].ItemOption;
                        } else {
                            // 기존 옵션 유지
                            SelectedOption = null;
                        }
                    }
                    // 선택하지 않은 칸
                    else {
                        _elements[i].Unselect();
                    }
                }
            }
        }

        public override void Open() {

            base.Open();

            // The confirm button starts locked, so nothing can be confirmed before an element is
            // picked.
            ConfirmButton.Lock();
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.RefreshActivatePointerEvent(ConfirmButton);
        }

        public override void OnClose(bool result) {

            base.OnClose(result);

            ConfirmButton.DespawnSelectSlotFrame();

            // Closing hands control back to the left popup and moves the selection to index 2000,
            // just before the option group's range, which starts at 2001.
            XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup.Activate();
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(2000);
        }

        public void Setup(VItem itemInfo, int changeIndex) {

            // Despawns elements from an earlier setup so they do not pile up under the layout
            // group.
            Clear();

            ItemInfo = itemInfo;
            ChangeIndex = changeIndex;

            SetBeforeOptionText(changeIndex);
            SpawnElement(changeIndex);

            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(3000);
        }

        private void SetBeforeOptionText(int changeIndex) {

            ItemOption[] subOptions = ItemInfo.GetTypeInOptions(ItemOptionTypes.Sub);
            // changeIndex indexes the sub options only, so it must lie inside that array.
            ItemOption itemOption = subOptions[changeIndex];

            StringBuilder sb = new StringBuilder();
            // Only the first range argument carries the current value; the other two are zero.
            float[] args = new float[3] { itemOption.Value, 0, 0 };
            string optionStr = StringGetter.GetItemOptionRangeString(itemOption.Name, args);
            sb.Append(optionStr);

            StringBuilder optionEffectSB = UIDetailsString.GetBaseStatStringBuilder(sb.ToString());
            // Newlines are stripped so the old option shows on one line.
            optionEffectSB.Replace("\n", "");
            BeforeOptionText.SetText(optionEffectSB.ToString());
        }

        private void SpawnElement(int changeIndex) {
            // Two fresh sub options are rolled for the slot; they fill the first two elements, and
            // the third element is always the no-change entry.
            List<ItemOption> itemoptions = ItemCreateHandler.GetNewSubOptions(ItemInfo, 2, changeIndex);

            int length = 3;
            for (int i = 0; i < length; i++) {
                UIItemEngravingOptionElement element = ResourcesManager.SpawnPrefab<UIItemEngravingOptionElement>("UIItemEngravingOptionElement", LayoutGroup);
                if (element != null) {
                    // 새로 뽑은 옵션
                    if (i != (length - 1)) {
                        element.Setup(itemoptions[i], i, true);
                        element.ChangeIndex = changeIndex;
                        // Each element adds its Index to 3000, giving 3000, 3001 and 3002.
                        element.SetSelectIndex(3000);
                    }
                    // 아무것도 안바꾸는 옵션
                    else {
                        // Index is set by hand here because SetupNoChange, unlike Setup, does not
                        // assign it.
                        element.Index = i;
                        element.SetupNoChange();
                        element.SetSelectIndex(3000);
                    }
                    _elements.Add(element);
                }
            }
        }

        private void Clear() {
            SelectedOption = null;
            ChangeIndex = -1;

            if (DataValidator.IsValid<UIItemEngravingOptionElement>(_elements)) {
                for (int i = 0; i < _elements.Count; i++) {
                    _elements[i].Despawn();
                }
                _elements.Clear();
            }
        }
    }
}
