/*
 * Lists an item's current sub options as pooled option elements, one per sub option, in array
 * order. Refresh despawns the old elements and spawns new ones with select indices starting at
 * 2001. Once the item records an engraved slot, every other slot is locked. SelectOption
 * highlights the element at one position and unhighlights the rest.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {
    /// <summary>
    /// 장비 아이템이 가진 옵션 각인창의 개별 옵션 슬롯 모음
    /// </summary>
    public class UIItemEngravingOptionGroup : XBehaviour {

        private List<UIItemEngravingOptionElement> _elements = new List<UIItemEngravingOptionElement>();

        /// <summary>
        /// Returns 0 when the list fails validation.
        /// </summary>
        public int ElementLength {
            get {
                if (DataValidator.IsValid<UIItemEngravingOptionElement>(_elements)) {
                    return _elements.Count;
                }
                return 0;
            }
        }

        public void Refresh(VItem itemInfo) {

            Clear();

            ItemOption[] subOptions = itemInfo.GetTypeInOptions(ItemOptionTypes.Sub);
            // -1 means no slot has been engraved yet, so every element stays selectable.
            int changeIndex = itemInfo.StatOptions.EngravingIndexIndex;

            if (DataValidator.IsValid<ItemOption>(subOptions)) {
                for (int i = 0; i < subOptions.Length; i++) {
                    SpawnElement(subOptions[i], i, changeIndex);
                }
            }
        }

        private void SpawnElement(ItemOption itemOption, int index, int changeIndex) {
            UIItemEngravingOptionElement element = ResourcesManager.SpawnPrefab<UIItemEngravingOptionElement>("UIItemEngravingOptionElement", transform);
            if (element != null) {
                element.Setup(itemOption, index);
                // Unlocked before the lock check, so only the rule below decides the final state.
                element.Unlock();
                // Element i gets select index 2001 + i, with neighbours one below and one above.
                element.SetSelectIndex(2001);
                _elements.Add(element);

                // Once a slot has been engraved, every other slot is locked, so only that slot can
                // be engraved again.
                if (changeIndex != -1) {
                    if (index != changeIndex) {
                        element.Lock();
                    }
                }
            }
        }

        public void Clear() {
            if (DataValidator.IsValid<UIItemEngravingOptionElement>(_elements)) {
                for (int i = 0; i < _elements.Count; i++) {
                    _elements[i].Despawn();
                }
                _elements.Clear();
            }
        }

        public void SelectOption(int index) {
            if (DataValidator.IsValid<UIItemEngravingOptionElement>(_elements)) {
                for (int i = 0; i < _elements.Count; i++) {
                    // 선택
                    if (index == i) {
                        // Position i in the list is the element's Index, so index matches the
                        // value that elements send.
                        _elements[i].Select();
                    }
                    // 선택하지 않은 칸
                    else {
                        _elements[i].Unselect();
                    }
                }
            }
        }
    }
}
