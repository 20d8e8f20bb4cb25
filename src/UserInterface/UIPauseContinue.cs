/*
 * Pause-menu entry whose click closes the pause popup through the popup manager.
 */
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIPauseContinue : UIPauseElement
    {
        public override void ClickEvent()
        {
            UIManager.Instance.PopupManager.DespawnPausePopup();
        }
    }
}
