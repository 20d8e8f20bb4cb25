/*
 * A world-map tab that switches its icon between selected, unselected and mouseover sprites, and
 * greys out its name text when it is deactivated. It counts as selected when its Type equals the
 * parent group controller's CurrentTabType. AutoGetComponents must therefore find that controller
 * on the parent before any pointer event or Activate call arrives. When it is activated, the Map
 * tab also runs Setup again on the open world-map popup's contents.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIWorldMapTab : UITab
    {
        private Color _originColor;

        public override void AutoGetComponents()
        {
            TabGroupController = transform.parent.GetComponent<UIWorldMapTabGroupController>();
        }

        protected override void Awake()
        {
            base.Awake();

            // Stored once in Awake so that Activate can restore the text color after Deactivate
            // has set it to the disabled color.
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

            // On exit the mouseover sprite is replaced with the plain sprite for the current
            // selection state.
            if(CheckCurrentTab())
            {
                SelectIcon();
            }
            else
            {
                DeselectIcon();
            }
        }

        public bool CheckCurrentTab()
        {
            if (this.Type == TabGroupController.CurrentTabType)
                return true;
            else 
                return false;
        }
        public override void Activate()
        {
            base.Activate();
            RefreshContents();
            SelectIcon();

            NameText.TextPro.SetTextColor(_originColor);
        }
        public override void Deactivate()
        {
            base.Deactivate();
            DeselectIcon();

            NameText.TextPro.SetTextColor(TSColors.Disable);
        }

        public void RefreshContents()
        {
            var manager = XStaticBehaiour<UIManager>.Instance;
            var popup = manager.PopupManager.CenterPopup;

            // Nothing happens if no center popup is open, if the popup is not a UIWorldMapPopup,
            // or if this tab is not the Map tab.
            if (popup != null)
            {
                UIWorldMapPopup uiPopup = popup as UIWorldMapPopup;

                if (uiPopup != null)
                {
                    if (Type == ToggleSlotTypes.Map)
                    {
                        uiPopup.Contents.Setup();
                    }
                }
            }
        }
        
        public void SelectIcon()
        {
            TagIcon.SetSprite("ui_worldmap_panel_tab_selected");
        }

        public void DeselectIcon()
        {
            TagIcon.SetSprite("ui_worldmap_panel_tab_unselected");
        }

        public void MouseoverIcon()
        {
            if(CheckCurrentTab())
            {
                TagIcon.SetSprite("ui_worldmap_panel_tab_selected_mouseover");
            }
            else
            {
                TagIcon.SetSprite("ui_worldmap_panel_tab_unselected_mouseover");
            }
        }

    }

}
