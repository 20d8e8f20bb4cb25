/*
 * Drives all child base-stat rows together. Opening fills each row's text and subscribes it to
 * player stat refreshes, and closing unsubscribes every row. OnClose must follow each OnOpen, or
 * the rows stay subscribed after the panel closes.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIInventoryStatusBaseGroup : XBehaviour
    {
        public UIInventoryStatusBaseStat[] Stats;

        public override void AutoGetComponents()
        {
            Stats = GetComponentsInChildren<UIInventoryStatusBaseStat>();
        }

        public void OnOpen()
        {
            if (Stats != null)
            {
                for (int i = 0; i < Stats.Length; i++)
                {
                    Stats[i].Setup();
                    Stats[i].RegisterStatEvent();
                }
            }
        }

        public void OnClose()
        {
            if (Stats != null)
            {
                for (int i = 0; i < Stats.Length; i++)
                {
                    Stats[i].UnregisterStatEvent();
                }
            }
        }
    }
}
