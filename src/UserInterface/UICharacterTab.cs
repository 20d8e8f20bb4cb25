/*
 * One tab of the character window's tab strip. It swaps its tag sprite between selected,
 * unselected, mouse-over and click states, and grays its name text while deactivated. Each pointer
 * event runs the base tab first, then picks a sprite based on whether this tab is the controller's
 * current tab or is activated. Activating a tab opens the popup that matches its slot type through
 * the shared popup manager, then brings the toggle popup to the front.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UICharacterTab : UITab
    {
        /// <summary>
        /// Name text color captured in Awake and restored by Activate after Deactivate has grayed
        /// the text.
        /// </summary>
        private Color _originColor;

        public override void AutoGetComponents()
        {
            TabGroupController = this.FindFirstParentComponent<UICharacterTabGroupController>();
        }

        protected override void Awake()
        {
            base.Awake();

            // Captured once, before any Deactivate call, so the Disable tint never overwrites the
            // color that Activate restores.
            _originColor = NameText.TextPro.color;
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            MouseoverIcon();
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();

            // On exit, the sprite returns to selected only when this tab's type is the
            // controller's current tab; otherwise it shows unselected.
            if (TabGroupController.CurrentTabType == Type)
            {
                SelectIcon();
            }
            else
            {
                DeselectIcon();
            }
        }

        public override void OnPointerDownClickLeft()
        {
            base.OnPointerDownClickLeft();

            // _activate is the inherited activation flag. An inactive tab shows the click sprite,
            // while an active tab keeps the selected sprite.
            if (!_activate)
            {
                ClickIcon();
            }
            else
            {
                SelectIcon();
            }
        }

        public override void Activate()
        {
            base.Activate();

            SpawnPopup(Type);
            SelectIcon();

            NameText.TextPro.SetTextColor(_originColor);
        }

        public override void Deactivate()
        {
            base.Deactivate();

            DeselectIcon();

            NameText.TextPro.SetTextColor(TSColors.Disable);
        }

        public void SpawnPopup(ToggleSlotTypes toggleType)
        {
            switch (toggleType)
            {
                case ToggleSlotTypes.Inventory:
                    // The inventory switch runs only while no left popup name is set; if a left
                    // popup is open, this case does nothing.
                    if (UIManager.Instance.PopupManager.LeftPopupName == UIPopupNames.None)
                    {
                        UIManager.Instance.PopupManager.SwitchInventoryPopup();
                    }
                    break;

                case ToggleSlotTypes.CharacterSkill:
                    UIManager.Instance.PopupManager.SwitchSkillPopup();
                    break;

                case ToggleSlotTypes.CharacterItem:
                    UIManager.Instance.PopupManager.SwitchItemPopup();
                    break;
            }
            // Runs for every slot type, including types not matched by any case above.
            SortingFirstPopup();
        }

        private void SortingFirstPopup()
        {
            if (UIManager.Instance.PopupManager.TogglePopup != null)
            {
                // The last sibling is drawn on top of its siblings in Unity UI, so the toggle
                // popup renders above the other popups under the same parent.
                UIManager.Instance.PopupManager.TogglePopup.transform.SetAsLastSibling();
            }
        }

        public void SelectIcon()
        {
            TagIcon.SetSprite("ui_inventory_top_tap_button_selected", false);
        }

        public void DeselectIcon()
        {
            TagIcon.SetSprite("ui_inventory_top_tap_button_unselect", false);
        }

        public void MouseoverIcon()
        {
            TagIcon.SetSprite("ui_inventory_top_tap_button_unselect_mouseover", false);
        }

        public void ClickIcon()
        {
            TagIcon.SetSprite("ui_inventory_top_tap_button_unselect_click", false);
        }
    }
}
