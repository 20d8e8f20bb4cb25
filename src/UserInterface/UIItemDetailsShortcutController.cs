/*
 * Chooses which button prompts appear under an item details panel, from the item type, the context
 * the panel was opened in, and whether the current controller is a joystick. Refresh resets the
 * active count and the second element's position, then RefreshShortcuts sends control to one
 * setter, which fills elements from index 0 through SetShortcut. Each SetShortcut call raises
 * ActivateCount, and Refresh reads that count afterwards to pick a one-line or two-line
 * background. Awake must run before any Refresh, since it records the position that Refresh
 * restores.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface {
    public class UIItemDetailsShortcutController : UIShortcutController {
        /// <summary>
        /// Resting position of element 1, captured once in Awake; SetEquipmentShortcutInBag moves
        /// the element left and Refresh puts it back here.
        /// </summary>
        Vector3 _originShortcutPosition;

        protected void Awake() {
            _originShortcutPosition = ShortcutElements[1].anchoredPosition3D;
        }

        /// <summary>
        /// Order matters: ActivateCount is zeroed before RefreshShortcuts, or counts from earlier
        /// calls would pile up and force the large background. Element 1 is restored before the
        /// setters run, or each keyboard equipment-in-bag refresh would push it a further 3 units
        /// left.
        /// </summary>
        public void Refresh(ItemTypes itemType, ItemDetailsShortcutTypes shortcutType) {
            Hide();
            ActivateCount = 0;
            ShortcutElements[1].anchoredPosition3D = _originShortcutPosition;
            RefreshShortcuts(itemType, shortcutType);

            // Example: a joystick equipment item in the bag sets 3 shortcuts, giving the large
            // background; a consumable sets 2, giving the small one. Paths that set nothing leave
            // the count at 0, which also gives the small one.
            if (ActivateCount <= 2) {
                SetBackgroundSmallSize();
            }
            else {
                SetBackgroundLargeSize();
            }
        }

        /// <summary>
        /// Only the Bag, SellByInventoryBag and EngravingByInventory cases look at itemType; every
        /// other case ignores it. UpgradeByNPC and BookOfRunesByBook share one single-entry layout.
        /// </summary>
        private void RefreshShortcuts(ItemTypes itemType, ItemDetailsShortcutTypes shortcutType) {
            switch (shortcutType) {
                case ItemDetailsShortcutTypes.Bag: {
                    if (itemType == ItemTypes.Equipment) {
                        SetEquipmentShortcutInBag();
                    }
                    else if (itemType == ItemTypes.Consumable) {
                        SetConsumableShortcutInBag();
                    }
                    else {
                        // Item types other than equipment and consumable deactivate every element
                        // here, so no prompts show and the count stays 0.
                        ResetShortcuts();
                    }
                }
                break;

                case ItemDetailsShortcutTypes.SellByInventoryBag: {
                    if (itemType == ItemTypes.Equipment) {
                        SetEquipmentShortcutInBagWithSell();
                    }
                    else if (itemType == ItemTypes.Consumable) {
                        SetConsumableShortcutInBag();
                    }
                    else {
                        ResetShortcuts();
                    }
                }
                break;

                case ItemDetailsShortcutTypes.EngravingByInventory: {
                    if (itemType == ItemTypes.Equipment) {
                        SetEquipmentShortcutInBagWithEngraving();
                    }
                    else {
                        ResetShortcuts();
                    }
                }
                break;

                case ItemDetailsShortcutTypes.Equiped: {
                    SetEquipedShortcut();
                }
                break;

                case ItemDetailsShortcutTypes.Craft: {
                    SetCraftShortcut();
                }
                break;

                case ItemDetailsShortcutTypes.UpgradeByInventory: {
                    SetUpgradeByInventoryShortcut();
                }
                break;

                case ItemDetailsShortcutTypes.UpgradeByNPC: {
                    OnlyUnequipShortcut();
                }
                break;

                case ItemDetailsShortcutTypes.ShopItem: {
                    SetShopItem();
                }
                break;

                case ItemDetailsShortcutTypes.SellByNPC: {
                    SetSellByNPCShortcut();
                }
                break;

                case ItemDetailsShortcutTypes.BookOfRunesByInventory: {
                    SetBookOfRuneByInventoryShortcut();
                }
                break;

                case ItemDetailsShortcutTypes.BookOfRunesByBook: {
                    OnlyUnequipShortcut();
                }
                break;

                case ItemDetailsShortcutTypes.StorageByInventory: {
                    KeepShortcut();
                }
                break;

                case ItemDetailsShortcutTypes.Storage: {
                    AcquireShortcut();
                }
                break;

                // Unlisted shortcut types set no element, so ActivateCount stays 0 and Refresh
                // picks the small background.
                default: {
                    return;
                }
            }
        }

        /// <summary>
        /// actionNames and stringKeys are parallel arrays: entry i pairs an action with a label
        /// key. The loop is bounded by actionNames.Length, so a shorter stringKeys would throw. A
        /// joystick gets 3 entries; other controllers get a fourth, Range.
        /// </summary>
        private void SetEquipmentShortcutInBag() {
            ActionNames[] actionNames;
            string[] stringKeys;

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                actionNames = new[]{
                    ActionNames.Equip,
                    ActionNames.Discard,
                    ActionNames.Comparison
                };

                stringKeys = new[] {
                    "Equip", // TEXT: 장비
                    "Dump", // TEXT: 버리기
                    "Item_Details_Comparison"  // TEXT: 비교
                };
            }
            else {
                actionNames = new[]{
                    ActionNames.Equip,
                    ActionNames.Discard,
                    ActionNames.Comparison,
                    ActionNames.Range
                };

                stringKeys = new[] {
                    "Equip", // TEXT: 장비
                    "Dump", // TEXT: 버리기
                    "Item_Details_Comparison", // TEXT: 비교
                    "Item_Details_Range"  // TEXT: 범위
                };

                // Only this keyboard layout shifts element 1, by 3 units on x; Refresh undoes it
                // on the next call.
                ShortcutElements[1].anchoredPosition3D -= new Vector3(3f, 0f);
            }

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// Same actions as the plain bag layout, but the Discard slot is labelled with the "Sell"
        /// key, so the button bound to Discard reads as selling here.
        /// </summary>
        private void SetEquipmentShortcutInBagWithSell() {
            ActionNames[] actionNames;
            string[] stringKeys;

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                actionNames = new[]{
                    ActionNames.Equip,
                    ActionNames.Discard,
                    ActionNames.Comparison
                };

                stringKeys = new[] {
                    "Equip", // TEXT: 장비
                    "Sell",             // TEXT: 판매
                    "Item_Details_Comparison"  // TEXT: 비교
                };
            }
            else {
                actionNames = new[]{
                    ActionNames.Equip,
                    ActionNames.Discard,
                    ActionNames.Comparison,
                    ActionNames.Range
                };

                stringKeys = new[] {
                    "Equip", // TEXT: 장비
                    "Sell",             // TEXT: 판매
                    "Item_Details_Comparison", // TEXT: 비교
                    "Item_Details_Range"  // TEXT: 범위
                };
            }

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// The Equip action carries the engraving label, and with no Discard entry, Comparison
        /// moves to index 1. A joystick gets 2 entries (small background); other controllers get 3
        /// (large).
        /// </summary>
        private void SetEquipmentShortcutInBagWithEngraving() {
            ActionNames[] actionNames;
            string[] stringKeys;

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                actionNames = new[]{
                    ActionNames.Equip,
                    ActionNames.Comparison
                };

                stringKeys = new[] {
                    "Engraving",    // TEXT: 각인
                    "Item_Details_Comparison"  // TEXT: 비교
                };
            } else {
                actionNames = new[]{
                    ActionNames.Equip,
                    ActionNames.Comparison,
                    ActionNames.Range
                };

                stringKeys = new[] {
                    "Engraving",    // TEXT: 각인
                    "Item_Details_Comparison", // TEXT: 비교
                    "Item_Details_Range"  // TEXT: 범위
                };
            }

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// Identical on every controller type: two entries, so the small background is always
        /// chosen.
        /// </summary>
        private void SetConsumableShortcutInBag() {
            ActionNames[] actionNames = new[]{
                ActionNames.Equip,
                ActionNames.Discard
            };

            string[] stringKeys = new[] {
                "Use", // TEXT: 사용하기
                "Dump" // TEXT: 버리기
            };

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// The Equip action is relabelled with the unequip key. A joystick shows only that entry;
        /// other controllers add Range, still 2 entries and a small background.
        /// </summary>
        private void SetEquipedShortcut() {
            ActionNames[] actionNames;
            string[] stringKeys;

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                actionNames = new[]{
                    ActionNames.Equip
                };

                stringKeys = new[] {
                    "Unequip" // TEXT: 장착해제
                };
            } else {
                actionNames = new[]{
                    ActionNames.Equip,
                    ActionNames.Range
                };

                stringKeys = new[] {
                    "Unequip", // TEXT: 장착 해제
                    "Item_Details_Range"  // TEXT: 범위
                };
            }

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// Always four entries whatever the controller, so the craft view always gets the large
        /// background.
        /// </summary>
        private void SetCraftShortcut() {
            ActionNames[] actionNames = new[]{
                ActionNames.Equip,
                ActionNames.Discard,
                ActionNames.Comparison,
                ActionNames.Range
            };

            string[] stringKeys = new[] {
                "Equip", // TEXT: 착용하기
                "Dump", // TEXT: 버리기
                "Item_Details_Comparison", // TEXT: 비교
                "Item_Details_Range"  // TEXT: 범위
            };

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// Like the other single-entry setters below, this binds the Equip action at index 0 to a
        /// context-specific label, giving a count of 1 and the small background.
        /// </summary>
        private void SetUpgradeByInventoryShortcut() {
            ActionNames[] actionNames = new[]{
                ActionNames.Equip
            };

            string[] stringKeys = new[] {
                "Upgrade" // TEXT: 강화하기
            };

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// Used both for upgrading from an NPC and for the book-of-runes book view.
        /// </summary>
        private void OnlyUnequipShortcut() {
            ActionNames[] actionNames = new[]{
                ActionNames.Equip
            };

            string[] stringKeys = new[] {
                "Unequip" // TEXT: 장착 해제
            };

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// Binds the Equip action to the "Keep" label for items viewed from the inventory while
        /// storage is open.
        /// </summary>
        private void KeepShortcut() {
            ActionNames[] actionNames = new[]{
                ActionNames.Equip
            };

            string[] stringKeys = new[] {
                "Keep" // TEXT: 유지 인벤토리에 넣기
            };

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// Counterpart of KeepShortcut for items viewed inside storage.
        /// </summary>
        private void AcquireShortcut() {
            ActionNames[] actionNames = new[]{
                ActionNames.Equip
            };

            string[] stringKeys = new[] {
                "Acquire"
            };

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// Two entries, with the Equip action labelled as buying; gives the small background.
        /// </summary>
        private void SetShopItem() {
            ActionNames[] actionNames = new[]{
                ActionNames.Equip,
                ActionNames.Comparison
            };

            string[] stringKeys = new[] {
                "Buy", // TEXT: 구매하기
                "Item_Details_Comparison" // TEXT: 비교
            };

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// In the NPC sell view, the single Equip-bound entry is labelled with the repurchase key.
        /// </summary>
        private void SetSellByNPCShortcut() {
            ActionNames[] actionNames = new[]{
                ActionNames.Equip
            };

            string[] stringKeys = new[] {
                "Repurchase" // TEXT: 되사기
            };

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// Binds the Equip action to the book-of-runes interaction label.
        /// </summary>
        private void SetBookOfRuneByInventoryShortcut() {
            ActionNames[] actionNames = new[]{
                ActionNames.Equip
            };

            string[] stringKeys = new[] {
                "Interaction_Sub_Name_BookOfRunes"
            };

            for (int i = 0; i < actionNames.Length; i++) {
                SetShortcut(i, actionNames[i], stringKeys[i]);
            }
        }

        /// <summary>
        /// Uses the first sprite loaded from the named texture and sets the background height to 64
        /// while keeping its width. If the load fails validation, the background keeps its current
        /// sprite and size.
        /// </summary>
        private void SetBackgroundSmallSize() {
            Sprite[] sprites = Resource.ResourcesManager.LoadSpriteInTexture("ui_inventory_item_text_box_bottom_input_panel_oneline");
            if (DataValidator.IsValid(sprites)) {
                Background.SetSprite(sprites[0], true);
                Background.rectTransform.sizeDelta = Background.rectTransform.sizeDelta.ApplyY(64f);
            }
        }

        /// <summary>
        /// Same as the small version but with the two-line texture and a height of 108.
        /// </summary>
        private void SetBackgroundLargeSize() {
            Sprite[] sprites = Resource.ResourcesManager.LoadSpriteInTexture("ui_inventory_item_text_box_bottom_input_panel_twoline");
            if (DataValidator.IsValid(sprites)) {
                Background.SetSprite(sprites[0], true);
                Background.rectTransform.sizeDelta = Background.rectTransform.sizeDelta.ApplyY(108f);
            }
        }

        /// <summary>
        /// Deactivates every element, clears its text and binds ActionNames.None. ActivateCount is
        /// left untouched, so after Refresh's reset it stays 0.
        /// </summary>
        private void ResetShortcuts() {
            for (int i = 0; i < ShortcutElements.Length; i++) {
                ShortcutElements[i].SetActive(false);
                ShortcutElements[i].TextString = string.Empty;
                ShortcutElements[i].Refresh(ActionNames.None);
            }
        }

        /// <summary>
        /// index must be inside ShortcutElements; the four-entry layouts use index 3, so at least
        /// four elements are needed. Each call adds one to the ActivateCount that Refresh reads.
        /// </summary>
        private void SetShortcut(int index, ActionNames actionName, string stringKey) {
            ShortcutElements[index].SetActive(true);
            ShortcutElements[index].TextString = stringKey;
            ShortcutElements[index].Refresh(actionName);
            ActivateCount++;
        }
    }
}
