/*
 * Opens an NPC dialogue popup when the player enters the area and reacts when the popup closes.
 * Dialogue lines are looked up by NPC, dialogue type and case. If they are valid, an unclosable
 * popup is spawned, set up and placed at its anchor. Its close callback closes the popups, invokes
 * OnClosedEvent with the result, then requests a timeline if one is set. The enum fields and their
 * string copies mirror each other: AutoSetting writes names from the enums, and OnValidate parses
 * the strings back.
 */
using System;
using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    public class DialogueTriggerAreaEvent : TriggerAreaEvent
    {
        public NPCNames NPCName;
        public string NPCNameString;
        public DialogueTypes DialogueType = DialogueTypes.Conversation;
        /// <summary>
        /// Default case 1. It is passed unchanged to the dialogue string lookup together with
        /// NPCName and DialogueType.
        /// </summary>
        public int DialogCase = 1;
        public bool IsUnlockNPC;
        public TimeLineNames OnClosedTimelineName;
        public string OnClosedTimelineNameString;
        public UnityEvent<bool> OnClosedEvent;

        public override void AutoSetting()
        {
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
            TSEnumEx.ConvertTo(ref NPCName, NPCNameString);
            TSEnumEx.ConvertTo(ref OnClosedTimelineName, OnClosedTimelineNameString);
        }

        public override void Initialize()
        {
            if (!IsInitialized)
            {
                Activate();

                base.Initialize();
            }
        }

        protected override void Deactivate()
        {
            base.Deactivate();
        }

        public override void OnAreaEnter()
        {
            Log.Info(LogTags.AreaEvent, "{0}, 다이얼로그 감지 영역에 진입했습니다.", Type);
            OpenDialoguePopup();

            base.OnAreaEnter();
        }

        /// <summary>
        /// No popup is spawned when the lookup result fails validation. Only an error naming the
        /// NPC, type, case and current stage is logged.
        /// </summary>
        public void OpenDialoguePopup()
        {
            Data.Game.VProfile profile = GameApp.GetSelectedProfile();

            DialogueStringData[] dialogueStrings = JsonDataManager.GetDialogStringData(NPCName, DialogueType, DialogCase);
            if (DataValidator.IsValid(dialogueStrings))
            {
                UIDialoguePopup dialoguePopup = XStaticBehaiour<UIManager>.Instance.PopupManager.
                                                                                  SpawnUnclosablePopup<UIDialoguePopup>
                                                                                  (UIPopupNames.Dialogue);

                if (dialoguePopup != null)
                {
                    dialoguePopup.Setup(NPCName, IsUnlockNPC, dialogueStrings);
                    dialoguePopup.AutoSetNPC();

                    dialoguePopup.RegisterCloseCallback(OnClosedDialog);

                    RectTransform rect = dialoguePopup.rectTransform;
                    // A zero anchored position places the popup's pivot exactly at its anchors.
                    rect.anchoredPosition = Vector2.zero;
                }
            }
            else
            {
                Log.Error("NPC({0})의 다음 대화를 찾을 수 없습니다. 대화 다이얼로그를 열 수 없습니다. " +
                          "대화 정보(Type:{1}, Case:{2}, Stage:{3})", NPCName, DialogueType, DialogCase, profile.Stage.CurrentStageName);
            }
        }

        private void OnClosedDialog(bool result)
        {
            // All popups are told to close first, before OnClosedEvent listeners run and before
            // the timeline request is sent.
            XStaticBehaiour<UIManager>.Instance.PopupManager.CloseAllPopups();

            OnClosedEvent?.Invoke(result);

            if (OnClosedTimelineName != TimeLineNames.None)
            {
                GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, OnClosedTimelineName);
            }
        }
    }
}
