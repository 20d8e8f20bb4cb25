/*
 * Engraving NPC popup, driven by global events. Assigning an item clears the popup, fills the slot
 * tile, option list and stat list, and computes the MagicStone price from the item's level, grade
 * and engraving count; unassigning clears it again. Selecting an option stores SelectStatIndex and
 * unlocks the button only when TryUse succeeds for Price, and MagicStone payments re-check the
 * price. With a joystick, it also moves focus between the left and right popups and sets the
 * select indices.
 */
namespace ObmeRix.UserInterface
{
    public class UIItemEngravingPopup : UINPCPopup
    {
        public UIItemEngravingOptionGroup OptionGroup;

        public UIItemEngravingStatGroup StatGroup;

        public UIItemEngravingSlotTile SlotTile;

        public UIItemEngravingButton Button;

        public TMPro.TextMeshProUGUI PriceText;

        /// <summary>
        /// The item currently in the slot; it is null after Clear.
        /// </summary>
        public ObmeRix.Data.VItem AssingedItem { get; set; }

        /// <summary>
        /// The last computed engraving price. Only RefreshPrice(VItem) sets it, and Clear leaves it
        /// unchanged.
        /// </summary>
        public int Price { get; private set; }

        /// <summary>
        /// The selected option index, or -1 when none is selected.
        /// </summary>
        public int SelectStatIndex { get; set; }
        
        private ObmeRix.Data.Game.VProfile ProfileInfo { get { return GameApp.GetSelectedProfile(); } }

        public override void AutoGetComponents()
        {
            OptionGroup = base.GetComponentInChildren<UIItemEngravingOptionGroup>();
            StatGroup = base.GetComponentInChildren<UIItemEngravingStatGroup>();
            SlotTile = base.GetComponentInChildren<UIItemEngravingSlotTile>();
            Button = base.GetComponentInChildren<UIItemEngravingButton>();
            PriceText = BeldeRen.TSComponentEx.FindComponent<TMPro.TextMeshProUGUI>(this, "Rect/Currency/Price Text");
        }

        /// <summary>
        /// The slot tile is select index 2000, with 2001 below it; OnAssign places the button after
        /// the options.
        /// </summary>
        public override void AutoSetting()
        {
            SlotTile.SelectIndex = 2000;
            SlotTile.SelectDownIndex = 2001;
        }
        
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            BeldeRen.GlobalEvent<ObmeRix.Data.VItem>.Register(GlobalEventType.ITEM_ENGRAVING_ASSIGNED, OnAssignEngravingItem);
            BeldeRen.GlobalEvent.Register(GlobalEventType.ITEM_ENGRAVING_UNASSINGED, OnUnassignEngravingItem);
            BeldeRen.GlobalEvent<CurrencyNames>.Register(GlobalEventType.CURRENCY_PAYED, OnPayCurrency);
            BeldeRen.GlobalEvent<int>.Register(GlobalEventType.ITEM_ENGRAVING_SELECT_OPTION, OnSelectOption);
            BeldeRen.GlobalEvent<ObmeRix.Data.VItem, int>.Register(GlobalEventType.ITEM_ENGRAVING_CHANGE_OPTION, OnChangeOption);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            BeldeRen.GlobalEvent<ObmeRix.Data.VItem>.Unregister(GlobalEventType.ITEM_ENGRAVING_ASSIGNED, OnAssignEngravingItem);
            BeldeRen.GlobalEvent.Unregister(GlobalEventType.ITEM_ENGRAVING_UNASSINGED, OnUnassignEngravingItem);
            BeldeRen.GlobalEvent<CurrencyNames>.Unregister(GlobalEventType.CURRENCY_PAYED, OnPayCurrency);
            BeldeRen.GlobalEvent<int>.Unregister(GlobalEventType.ITEM_ENGRAVING_SELECT_OPTION, OnSelectOption);
            BeldeRen.GlobalEvent<ObmeRix.Data.VItem, int>.Unregister(GlobalEventType.ITEM_ENGRAVING_CHANGE_OPTION, OnChangeOption);
        }
        
        private void OnAssignEngravingItem(ObmeRix.Data.VItem itemInfo)
        {
            OnAssign(itemInfo);
        }
        
        private void OnUnassignEngravingItem()
        {
            OnUnassign();
        }

        private void OnPayCurrency(CurrencyNames currencyName)
        {
            if (currencyName == CurrencyNames.MagicStone)
            {
                RefreshPrice();
            }
        }
        
        private void OnSelectOption(int index)
        {
            SelectOption(index);
        }
        
        private void OnChangeOption(ObmeRix.Data.VItem itemInfo, int index)
        {
            ChangeOption(itemInfo, index);
        }

        /// <summary>
        /// Clear runs first, so nothing from the previous item survives, including SelectStatIndex.
        /// </summary>
        private void OnAssign(ObmeRix.Data.VItem itemInfo)
        {
            Clear();

            AssingedItem = itemInfo;
            SlotTile.Assign(itemInfo);
            OptionGroup.Refresh(itemInfo);
            StatGroup.Setup(itemInfo.Name);
            StatGroup.Activate();

            RefreshPrice(itemInfo);

            // Only with a joystick in DeactivateMode: focus moves to the left popup and the right
            // one is deactivated, and OnUnassign reverses this.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick && DeactivateMode)
            {
                BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup.Activate();
                BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup.Deactivate();
            }

            // The button comes after the option elements: with 3 elements its index is 2004, and
            // up leads to 2003. With no elements, the button indices are left as they were.
            if (OptionGroup.ElementLength != 0)
            {
                Button.SelectIndex = 2000 + OptionGroup.ElementLength + 1;
                Button.SelectUpIndex = Button.SelectIndex - 1;
            }

            // Pointer events are registered again after the contents change.
            BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.RegisterActivatePointerEvents(PointerEvents);
        }

        private void OnUnassign()
        {
            Clear();

            // With a joystick, focus returns to select index 1 and to the right popup.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(1);
                BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.LeftPopup.Deactivate();
                BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.RightPopup.Activate();
            }
        }

        private void Clear()
        {
            AssingedItem = null;

            SlotTile.Unassign();
            OptionGroup.Clear();
            StatGroup.Deactivate();

            // The price text stays hidden and the button locked until an item is assigned and
            // priced.
            BeldeRen.TSUITextEx.SetActive(PriceText, false);

            Button.Lock();

            SelectStatIndex = -1;
        }

        /// <summary>
        /// Handles MagicStone payments. The button state is decided from the Price stored earlier,
        /// and the price text and color are then recomputed for the assigned item, if there is one.
        /// </summary>
        private void RefreshPrice()
        {
            if (GameApp.GetSelectedCharacter() != null)
            {
                if (ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, Price))
                {
                    Button.Unlock();
                }
                else
                {
                    Button.Lock();
                }
            }

            if (AssingedItem != null)
            {
                RefreshPrice(AssingedItem);
            }
        }

        /// <summary>
        /// The price comes from engraving data for the item level, chosen by grade and current
        /// engraving count. Nothing changes when no data exists for the level or no character is
        /// selected, and red text means TryUse failed for that price.
        /// </summary>
        private void RefreshPrice(ObmeRix.Data.VItem itemInfo)
        {
            ObmeRix.Data.ItemEngravingData itemEngravingData = ObmeRix.Data.JsonDataManager.FindItemEngravingDataClone(itemInfo.Level);

            if (BeldeRen.DataValidator.IsValid(itemEngravingData))
            {
                if (GameApp.GetSelectedCharacter() != null)
                {
                    BeldeRen.TSUITextEx.SetActive(PriceText, true);
                    Price = itemEngravingData.GetValue(itemInfo.Grade, itemInfo.StatOptions.EngravingCount);
                    PriceText.SetText(Price.ToString(), true);

                    if (ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, Price))
                    {
                        BeldeRen.TSUITextEx.SetTextColor(PriceText, BeldeRen.TSColors.White);
                    }
                    else
                    {
                        BeldeRen.TSUITextEx.SetTextColor(PriceText, BeldeRen.TSColors.Red);
                    }
                }
            }
        }

        /// <summary>
        /// Re-runs OnAssign for the changed item, which resets SelectStatIndex, and then restores
        /// the selection at index; with a joystick, focus goes to the button.
        /// </summary>
        private void ChangeOption(ObmeRix.Data.VItem iteminfo, int index)
        {
            OnAssign(iteminfo);
            SelectOption(index);

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(Button.SelectIndex);
            }
        }

        private void SelectOption(int index)
        {
            // Selection is ignored while a WindowFirstPopup is open.
            if (BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.WindowFirstPopup == null)
            {
                SelectStatIndex = index;
                OptionGroup.SelectOption(index);

                if (GameApp.GetSelectedCharacter() != null)
                {
                    if (ProfileInfo.Currency.TryUse(CurrencyNames.MagicStone, Price))
                    {
                        Button.Unlock();
                    }
                    else
                    {
                        Button.Lock();
                    }
                }
            }
        }

        public override void Open()
        {
            base.Open();
            // Every open starts empty, with no item assigned.
            Clear();
        }
        
        public override void Activate()
        {
            base.Activate();
            // Pointer events are registered again on each activation.
            BeldeRen.XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.RegisterActivatePointerEvents(PointerEvents);
        }
    }
}
