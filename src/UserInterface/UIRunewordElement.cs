/*
 * One pooled row in the rune book list. Setup binds the row to a runeword and to its scroll,
 * writes its two-digit number and localized name, and sets the craftable icon from the runeword
 * data. Pressing the row, or moving joystick focus onto it, asks the scroll to select the row's
 * Index. Select colors the texts yellow when craftable and red when not, and Unselect greys them.
 */
using Lean.Pool;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

namespace ObmeRix.UserInterface
{
    public class UIRunewordElement : TSUIPointerEventButton, IPoolable
    {
        public ItemNames Name;
        public UIBookOfRunesScroll Scroll;

        public TextMeshProUGUI NumberText;
        public Image CraftableIcon;

        public int Index { get; set; }
        public bool IsCraftable { get; set; }

        private const string _passible_icon_string = "ui_inventory_runebook_tab_possible";
        private const string _impassible_icon_string = "ui_inventory_runebook_tab_impossible";

        private RunewordData _runewordData { get; set; }
        /// <summary>
        /// Each row owns its own handler, and that handler decides craftability in
        /// RefreshCraftable.
        /// </summary>
        private UIBookOfRunesHandler _handler = new UIBookOfRunesHandler();

        public override void AutoGetComponents()
        {
            NumberText = this.FindComponent<TextMeshProUGUI>("Number Text");
            NameText = this.FindComponent<UILocalizedText>("Name Text");
            CraftableIcon = this.FindComponent<Image>("Craftable Icon");
        }

        public void Setup(ItemNames itemName, UIBookOfRunesScroll scroll, int index)
        {
            Index = index;
            Name = itemName;
            Scroll = scroll;

            _runewordData = JsonDataManager.FindRunewordData(Name);

            SetNumberText(index);
            SetNameText();
            RefreshCraftable();
        }

        public void RefreshCraftable()
        {
            // Without valid runeword data, IsCraftable and the icon keep their previous values.
            if (_runewordData.IsValid())
            {
                if (_handler.CheckCrafting(_runewordData))
                    IsCraftable = true;
                else
                    IsCraftable = false;

                if (IsCraftable)
                {
                    CraftableIcon.SetSprite(_passible_icon_string);
                }
                else
                    CraftableIcon.SetSprite(_impassible_icon_string);
            }
        }

        private void SetNumberText(int index)
        {
            // Index is zero-based, but the shown number is one-based and padded to two digits.
            // Index 0 shows "01", index 9 shows "10" and index 99 shows "100".
            int number = index + 1;

            if (number < 10)
            {
                NumberText.SetText(string.Format("0{0}", number));
            }
            else
            {
                NumberText.SetText(number.ToString());
            }
        }

        private void SetNameText()
        {
            NameText.SetStringKey(Name.GetStringKey());
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, rectTransform);

            // With a joystick, moving focus onto a row counts as clicking it, so the selection and
            // the popup's rune contents follow the controller focus.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
                CallClickEvent();
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();

            DespawnSelectSlotFrame();
        }

        public override void Select()
        {
            base.Select();

            if (IsCraftable)
            {
                NameText.SetTextColor(TSColors.ActivateYellow);
                NumberText.SetTextColor(TSColors.ActivateYellow);
            }
            else
            {
                NameText.SetTextColor(TSColors.Red);
                NumberText.SetTextColor(TSColors.Red);
            }
        }

        public override void Unselect()
        {
            base.Unselect();

            NameText.SetTextColor(TSColors.Disable);
            NumberText.SetTextColor(TSColors.Disable);
        }

        public void Despawn()
        {
            ResourcesManager.Despawn(gameObject);
        }

        /// <summary>
        /// Pool hooks are empty; Setup rewrites the bound runeword, scroll, index and texts on each
        /// reuse.
        /// </summary>
        public void OnDespawn()
        {
            
        }

        public void OnSpawn()
        {
            
        }

        /// <summary>
        /// Clicking routes through the scroll instead of the base button, so the scroll's list
        /// bookkeeping stays in step.
        /// </summary>
        public override void CallClickEvent()
        {
            Scroll.Select(Index);
        }
    }
}
