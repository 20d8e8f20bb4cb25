/*
 * Inventory tab that, when left-clicked, asks its parent tab group to refresh for this tab's type.
 * When activated or deactivated, it dims or restores its label and swaps its icon between the
 * selected and deselected sprites.
 */
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIInvenTab : UITab
    {
        public TextMeshProUGUI TabNameText;

        public override void OnPointerClickLeft()
        {
            base.OnPointerClickLeft();
            TabGroupController.Refresh(Type);
        }

        public override void AutoGetComponents()
        {
            // Expects the UIInvenTabGroup on the direct parent; otherwise the controller stays
            // null.
            TabGroupController = transform.parent.GetComponent<UIInvenTabGroup>();
            TabNameText = GetComponentInChildren<TextMeshProUGUI>();
        }

        public override void Activate()
        {
            base.Activate();

            if (TabNameText != null)
            {
                // Full opacity marks the active tab, and Deactivate drops it to half.
                TabNameText.SetAlpha(1f);
            }

            TagIcon.SetSprite(TabStates.Select.GetSpriteInvenLargeTab(), false);
        }

        public override void Deactivate()
        {
            base.Deactivate();

            if (TabNameText != null)
            {
                TabNameText.SetAlpha(0.5f);
            }

            TagIcon.SetSprite(TabStates.Deselect.GetSpriteInvenLargeTab(), false);
        }
    }
}
