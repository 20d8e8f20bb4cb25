/*
 * Inventory status panel that pairs a base stat group with a details group. Open only starts the
 * base group, while OnClose stops the base group and hides the details. IsOpen reports the details
 * group alone.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIInventoryStatus : XBehaviour
    {
        public UIInventoryStatusBaseGroup BaseGroup;
        public UIStatusDetailsElementGroup DetailsGroup;

        public bool IsOpen
        {
            get
            {
                return DetailsGroup.IsOpen;
            }
        }

        public override void AutoGetComponents()
        {
            BaseGroup = GetComponentInChildren<UIInventoryStatusBaseGroup>();
            DetailsGroup = GetComponentInChildren<UIStatusDetailsElementGroup>();
        }

        public void Open()
        {
            BaseGroup.OnOpen();
        }

        public void OnClose()
        {
            BaseGroup.OnClose();
            DetailsGroup.Hide();
        }
    }
}
