/*
 * Runs a popup tied to one NPC. RegsiterNPC stores the NPC name, searches the scene for a live NPC
 * with that name and refreshes the speech bubble. Open registers this popup's pointer events with
 * the shared select controller and deselects the found interaction object. OnClose selects that
 * object again and then drops the reference, so RegsiterNPC must run again before a later Open and
 * close can restore a selection.
 */
using UnityEngine;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UINPCPopup : UIPopup
    {
        public UINPCSpeechBubble    SpeechBubble;

        private NPCNames            _npcName;
        private InteractionObject   _interactionObject;

        public override void AutoGetComponents()
        {
            SpeechBubble = GetComponentInChildren<UINPCSpeechBubble>();
        }

        public void RegsiterNPC(NPCNames npcName)
        {
            _npcName = npcName;
            // If no NPC in the scene matches, this is null, and Open and OnClose then skip the
            // deselect and select steps.
            _interactionObject = GetNPCActivated(npcName);

            if (SpeechBubble != null)
            {
                SpeechBubble.Refresh(_npcName);
            }
        }

        public override void Open()
        {
            base.Open();

            UIManager.Instance.PopupManager.SelectController.RegisterActivatePointerEvents(PointerEvents);
            RefreshTitleText();

            Activate();

            if (_interactionObject != null)
            {
                _interactionObject.Deselect();
            }
        }


        public override void OnClose(bool result)
        {
            base.OnClose(result);

            if (_interactionObject != null)
            {
                _interactionObject.Select();
            }
            _interactionObject = null;
        }

        public override void Activate()
        {
            base.Activate();

            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                // With a gamepad there is no pointer, so focus moves straight to select index
                // 2000.
                UIManager.Instance.PopupManager.SelectController.Select(2000);
            }
        }

        /// <summary>
        /// 활성화된 NPC 찾기
        /// </summary>
        public InteractionObject GetNPCActivated(NPCNames NPCName)
        {
            // Searches every loaded NPC on each call and returns the first one whose name matches,
            // so duplicate names resolve to whichever comes first in the returned array.
            NPC[] objs = FindObjectsOfType<NPC>();

            if (objs != null)
            {
                for (int i = 0; i < objs.Length; ++i)
                {
                    if (objs[i].NPCName == NPCName)
                    {
                        return objs[i];
                    }
                }
            }

            return null;
        }
    }
}
