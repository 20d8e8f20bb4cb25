/*
 * Collects the world-map tabs among its children; Open resets the group to the Map tab and
 * refreshes it.
 */
namespace ObmeRix.UserInterface
{
    public class UIWorldMapTabGroupController : UITabGroupController
    {

        public override void AutoGetComponents()
        {
            Tabs = GetComponentsInChildren<UIWorldMapTab>();
        }


        public void Open()
        {
            CurrentTabType = ToggleSlotTypes.Map;

            Refresh(CurrentTabType);
        }
    }
}
