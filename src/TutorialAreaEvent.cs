/*
 * Handles a named tutorial when the player enters the area and records it as completed in the
 * profile. Initialize deactivates the event if no name is set or the tutorial is already
 * completed, and activates it otherwise. On enter it does one of two things. It may spawn an
 * interaction prompt at InteractionPoint, with shortcut actions from the tutorial string data, and
 * complete the tutorial at once. Or it may open a centre popup whose close callback marks it
 * closed and completes it. Leaving despawns the prompt.
 */
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// 튜토리얼 영역 이벤트
    /// </summary>
    public class TutorialAreaEvent : TriggerAreaEvent
    {
        #region Base

        public override TriggerAreaEventTypes Type => TriggerAreaEventTypes.Tutorial;

        #endregion

        public TutorialNames Name = TutorialNames.None; // UI, 팝업, 상호작용 정보를 검색하기 위한 튜토리얼 명
        public string NameString;
        /// <summary>
        /// Only consulted when UseInteraction is false, because the interaction prompt takes
        /// priority.
        /// </summary>
        public bool UsePopup;
        public bool UseInteraction;
        public Transform InteractionPoint;

        private UIInteraction _interactionUI;
        /// <summary>
        /// Stops the popup from reopening on later enters once it has been closed. The flag lives
        /// only on this component and is not stored in the profile.
        /// </summary>
        private bool _closedPopup;

        public override void AutoSetting()
        {
            if (Name != TutorialNames.None)
            {
                NameString = Name.ToString();
            }
        }

        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref Name, NameString);
        }

        public override void AutoNaming()
        {
        }

        #region AreaEvent

        protected override void OnStart()
        {
            base.OnStart();

            // Falls back to this object's own transform, so the prompt always has an anchor.
            if (InteractionPoint == null)
            {
                InteractionPoint = transform;
            }
        }

        public override void Initialize()
        {
            if (!IsInitialized)
            {
                // An unnamed or finished tutorial is deactivated, so TriggerArea never forwards
                // enters or exits to it.
                if (Name == TutorialNames.None || ProfileInfo.Tutorial.CheckCompleted(Name))
                {
                    Deactivate();
                    return;
                }
                else
                {
                    Activate();
                }
            }
        }

        public override void OnAreaEnter()
        {
            base.OnAreaEnter();

            if (UseInteraction)
            {
                SpawnInteractionUI();
                ProfileInfo.Tutorial.Complete(Name);
            }
            else if (UsePopup && !_closedPopup)
            {
                SpawnTutorialPopup();
            }
        }

        public override void OnAreaExit()
        {
            base.OnAreaExit();

            DespawnInteractionUI();
        }

        #endregion

        #region Popup

        private void SpawnTutorialPopup()
        {
            UIPopup popup = XStaticBehaiour<UIManager>.Instance.PopupManager.SpawnCenterPopup(UIPopupNames.Tutorial, OnDespawnTutorialPopup);

            if (popup != null)
            {
                UITutorialPopup tutorialPopup = popup as UITutorialPopup;
                tutorialPopup.Setup(Name);
            }
        }

        private void OnDespawnTutorialPopup(bool popupResult)
        {
            _closedPopup = true;
            ProfileInfo.Tutorial.Complete(Name);
        }

        #endregion Popup

        #region Interaction

        private void SpawnInteractionUI()
        {
            // Returns early while a prompt exists, so repeated enters without an exit do not spawn
            // duplicates.
            if (_interactionUI != null)
            {
                return;
            }

            TutorialData tutorialInfo = JsonDataManager.FindTutorialDataClone(Name);
            // The shortcut actions come from the string data keyed by the tutorial's first title
            // key, at index 0.
            StringTutorialData tutorialStringInfo = JsonDataManager.FindStringTutorialData(tutorialInfo.GetTitleKey(0));
            _interactionUI = ResourcesManager.SpawnInteraction(InteractionPoint);

            if (_interactionUI != null)
            {
                _interactionUI.SetText(string.Empty);
                _interactionUI.SetShortcutAction(tutorialStringInfo.Action1, tutorialStringInfo.Action2);
            }
        }

        private void DespawnInteractionUI()
        {
            if (_interactionUI == null)
            {
                return;
            }

            _interactionUI.Despawn();
            _interactionUI = null;
        }

        #endregion Interaction
    }
}
