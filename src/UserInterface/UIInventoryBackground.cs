/*
 * A click on the inventory background, outside any slot, asks the parent inventory popup to
 * discard or sell the item and then ends the drag. With no parent popup found, the click does
 * nothing.
 */
using UnityEngine.EventSystems;

using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIInventoryBackground : XBehaviour, IPointerClickHandler
    {
        public UIInventoryPopup InventoryPopup;

        public override void AutoGetComponents()
        {
            InventoryPopup = this.FindFirstParentComponent<UIInventoryPopup>();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (InventoryPopup != null)
            {
                InventoryPopup.DiscardOrSellItem();

                InventoryPopup.DragOff();
            }
        }
    }
}
