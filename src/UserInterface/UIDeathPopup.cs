/*
 * Death popup that fades in its background and contents, then after DelayTimeForMoveToTitle
 * seconds closes itself and sends the move-to-stage global event. On close it clears the popup
 * manager's UnclosablePopup.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UIDeathPopup : UIPopup
    {
        /// <summary>
        /// 배경용 캔버스 그룹
        /// </summary>
        public UICanvasGroupFader BackgroundCanvasGroup;

        /// <summary>
        /// 내용용 캔버스 그룹
        /// </summary>
        public UICanvasGroupFader ContentsCanvasGroup;

        /// <summary>
        /// 스테이지로 다시 이동하기 전 대기 시간(초)
        /// </summary>
        public float DelayTimeForMoveToTitle;

        public override void Open()
        {
            base.Open();

            if (BackgroundCanvasGroup != null)
            {
                BackgroundCanvasGroup.FadeIn();
            }

            if (ContentsCanvasGroup != null)
            {
                ContentsCanvasGroup.FadeIn();
            }

            // The faders are optional; the timed move is scheduled whether or not they exist.
            CoroutineNextTimer(DelayTimeForMoveToTitle, MoveToTitleScene);
        }

        /// <summary>
        /// 스테이지 씬으로 이동
        /// </summary>
        private void MoveToTitleScene()
        {
            CloseWithSuccess();
            // Closing first means OnClose has cleared UnclosablePopup before the stage event goes
            // out.
            GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
        }

        public override void OnClose(bool result)
        {
            base.OnClose(result);

            XStaticBehaiour<UIManager>.Instance.PopupManager.UnclosablePopup = null;
        }
    }
}
