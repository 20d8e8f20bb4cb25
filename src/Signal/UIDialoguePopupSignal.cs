/*
 * Opens an unclosable dialogue popup for an NPC from a timeline signal, filled with dialogue lines
 * looked up by NPC, dialogue type and case. When that popup closes, it closes every open popup,
 * raises OnClosedEvent with the popup's result, and, if a follow-up timeline is set, sends a
 * global TIMELINE_PLAY event for it. Each enum field has a string copy: AutoSetting writes the
 * enum names into the strings, and OnValidate passes each enum by ref with its string to
 * TSEnumEx.ConvertTo.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.Signal
{
    public class UIDialoguePopupSignal : TimelineSignal
    {
        public NPCNames NPCName;
        public string NPCNameString;
        public bool IsUnlockNPC;

        public DialogueTypes DialogueType = DialogueTypes.Conversation;
        /// <summary>
        /// Together with NPCName and DialogueType, this forms the key for the dialogue lookup.
        /// </summary>
        public int DialogCase = 1;

        // 다이얼로그가 종료되면, 재생할 타임라인
        public TimeLineNames OnClosedTimelineName;
        public string OnClosedTimelineNameString;
        /// <summary>
        /// Invoked with the popup's close result before any follow-up timeline is sent.
        /// </summary>
        public UnityEvent<bool> OnClosedEvent;

        public override void AutoSetting()
        {
            // None is skipped, so a string that is already set is not overwritten with "None".
            if (NPCName != NPCNames.None)
            {
                NPCNameString = NPCName.ToString();
            }

            if (OnClosedTimelineName != TimeLineNames.None)
            {
                OnClosedTimelineNameString = OnClosedTimelineName.ToString();
            }
        }

        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref NPCName, NPCNameString, false);
            TSEnumEx.ConvertTo(ref OnClosedTimelineName, OnClosedTimelineNameString, false);
        }

        public override void AutoNaming()
        {
        }

        public void OpenDialoguePopup()
        {
            // The profile is read here only to put the current stage name in the error log.
            VProfile profile = GameApp.GetSelectedProfile();

            DialogueStringData[] dialogDatas = JsonDataManager.GetDialogStringData(NPCName, DialogueType, DialogCase);
            // If the lookup gives nothing valid, no popup is spawned, so OnClosedDialog will not
            // run for this signal.
            if (dialogDatas.IsValid())
            {
                UIManager uiManager = XStaticBehaiour<UIManager>.Instance;
                // A null popup leaves the close callback unregistered, so the close event and
                // follow-up timeline never fire.
                UIDialoguePopup popup = uiManager.PopupManager.SpawnUnclosablePopup<UIDialoguePopup>(UIPopupNames.Dialogue, null);
                if (popup != null)
                {
                    popup.Setup(NPCName, IsUnlockNPC, dialogDatas);
                    popup.AutoSetNPC();
                    popup.RegisterCloseCallback(OnClosedDialog);
                    popup.rectTransform.anchoredPosition = Vector2.zero;
                }
            }
            else
            {
                LogError("NPC({0})의 다음 대화를 찾을 수 없습니다. 대화 다이얼로그를 열 수 없습니다. 대화 정보(Type:{1}, Case:{2}, Stage:{3})",
                    NPCName, DialogueType, DialogCase, profile.Stage.CurrentStageName);
            }
        }

        private void OnClosedDialog(bool result)
        {
            UIManager uiManager = XStaticBehaiour<UIManager>.Instance;
            // This closes every popup, not only the dialogue popup opened by this signal.
            uiManager.PopupManager.CloseAllPopups();

            if (OnClosedEvent != null)
            {
                OnClosedEvent.Invoke(result);
            }

            if (OnClosedTimelineName != TimeLineNames.None)
            {
                // The timeline is started indirectly through the global event rather than played
                // here.
                GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, OnClosedTimelineName);
            }
        }
    }
}
