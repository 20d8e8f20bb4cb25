/*
 * Opens a popup after a delay: OpenPopup schedules a timer callback that asks the shared UIManager
 * to spawn PopupName as the center popup.
 */
using UnityEngine.Events;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UIPopupOpener : XBehaviour
    {
        public UIPopupNames PopupName;
        public float OpenDelayTime;

        public void OpenPopup()
        {
            CoroutineNextTimer(OpenDelayTime, () =>
            {
                var manager = XStaticBehaiour<UIManager>.Instance;
                manager.PopupManager.SpawnCenterPopup(PopupName, null);
            });
        }
    }
}
