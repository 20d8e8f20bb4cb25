/*
 * Links a unique passive option row to its text component and to the inventory item details panel
 * above it in the hierarchy.
 */
using ObmeRix.Data;
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIItemDetailsUniquePassive : XBehaviour
    {
        public TextMeshProUGUI OptionText;
        public float Value;
        private float _minValueRange;
        private float _maxValueRange;
        public UIInventoryItemDetails ItemDetails;
        public override void AutoGetComponents()
        {
            ItemDetails = this.FindFirstParentComponent<UIInventoryItemDetails>();
            OptionText = GetComponentInChildren<TextMeshProUGUI>();
        }

        public void Refresh(RunewordOption passiveOption)
        {
        }
    }
}
