/*
 * Pause-menu entry that sends the move-to-title global event when clicked.
 */
using BeldeRen;

namespace ObmeRix
{
    public class UIPauseExit : UIPauseElement
    {
        public override void ClickEvent()
        {
            GlobalEvent.Send(GlobalEventType.MOVE_TO_TITLE);
        }
    }
}
