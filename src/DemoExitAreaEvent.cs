/*
 * Ends the demo when the player enters the area. It shows a popup the player cannot close, whose
 * callback sends the move-to-title global event. It also clears the in-game data of the selected
 * profile if there is one.
 */
using ObmeRix.UserInterface;
using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// 데모 종료
    /// </summary>
    public class DemoExitAreaEvent : TriggerAreaEvent
    {
        public override TriggerAreaEventTypes Type => TriggerAreaEventTypes.DemoExit;

        public override void Initialize()
        {
            if (!IsInitialized)
            {
                Activate();
            }
        }

        public override void OnAreaEnter()
        {
            base.OnAreaEnter();

            XStaticBehaiour<UIManager>.Instance.PopupManager.SpawnUnclosablePopup(UIPopupNames.DemoExit,
                                                                                       MoveToTitleScene);

            Data.Game.VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                profile.ClearIngameData();
            }
        }

        /// <summary>
        /// The popup result is ignored, so any outcome returns to the title.
        /// </summary>
        private void MoveToTitleScene(bool popupResult)
        {
            GlobalEvent.Send(GlobalEventType.MOVE_TO_TITLE);
        }
    }
}
