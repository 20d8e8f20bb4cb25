/*
 * Shows one tutorial popup per profile, chosen by TutorialName, after the game event that belongs
 * to that tutorial. OnStart deactivates the object when the tutorial is None or already completed
 * in the selected profile. RegisterGlobalEvent subscribes only the event for the chosen tutorial,
 * and each handler waits one second before spawning the popup. Closing the popup marks the
 * tutorial complete, unsubscribes and resets TutorialName to None, which turns every later handler
 * and pending timer into a no-op.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
namespace ObmeRix
{
    public class TutorialTrigger : XBehaviour
    {
        public TutorialNames TutorialName; 				/// <summary> 설명 타입 </summary>
        public string TutorialNameAsString;

        /// <summary>
        /// True once RegisterGlobalEvent has subscribed a handler; tutorials without a case leave
        /// it false, so unregistering is skipped.
        /// </summary>
        private bool IsRegisterGlobalEvent { get; set; }
        private const float DELAY_TIME_SPAWN_TUTORIAL_POPUP = 1.0f;     /// <summary> 튜토리얼 팝업 호출 딜레이 </summary>

        /// <summary>
        /// Calls GetSelectedProfile on each access, so it follows whichever profile is selected at
        /// that moment.
        /// </summary>
        private VProfile ProfileInfo { get { return GameApp.GetSelectedProfile(); } }

        public override void AutoSetting()
        {
            if (TutorialName != TutorialNames.None)
            {
                TutorialNameAsString = TutorialName.ToString();
            }
        }

        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref TutorialName, TutorialNameAsString);
        }

        /// <summary>
        /// The empty body keeps the base AutoNaming from running for this object.
        /// </summary>
        public override void AutoNaming()
        {
        }

        protected override void OnStart()
        {
            // A finished tutorial deactivates the object and returns before base.OnStart.
            if (CheckQuestCompleted())
            {
                SetActive(false);
                return;
            }
            base.OnStart();
        }

        public bool CheckQuestCompleted()
        {
            // None counts as completed, so a trigger with no tutorial set disables itself at
            // start.
            if (TutorialName == TutorialNames.None)
            {
                return true;
            }

            if (ProfileInfo.Tutorial.CheckCompleted(TutorialName))
            {
                return true;
            }
            return false;
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            switch (TutorialName)
            {
                // Battle reacts to any player attack on a monster; the damage result itself is not
                // inspected.
                case TutorialNames.Battle:
                    GlobalEvent<DamageResult>.Register(GlobalEventType.PLAYER_CHARACTER_ATTACK_MONSTER, OnPlayerCharacterAttackMonster);
                    break;
                case TutorialNames.Equipment:
                    GlobalEvent<SID, ItemNames>.Register(GlobalEventType.ITEM_ADDED, OnItemAdded);
                    break;
                case TutorialNames.Reward:
                    GlobalEvent.Register(GlobalEventType.STAGE_COMPLETED, OnStageCompleted);
                    break;
                case TutorialNames.SkillTree:
                    GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, OnCharacterLevelChanged);
                    break;
                case TutorialNames.Artifact:
                    GlobalEvent<RelicNames>.Register(GlobalEventType.ITEM_RELIC_TAKE, OnRelicAdded);
                    break;
                default:
                    // Tutorial names without a case return before the flag is set, so nothing is
                    // subscribed.
                    return;
            }
            IsRegisterGlobalEvent = true;
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            if (IsRegisterGlobalEvent == false)
            {
                return;
            }

            switch (TutorialName)
            {
                case TutorialNames.Battle:
                    GlobalEvent<DamageResult>.Unregister(GlobalEventType.PLAYER_CHARACTER_ATTACK_MONSTER, OnPlayerCharacterAttackMonster);
                    break;
                case TutorialNames.Equipment:
                    GlobalEvent<SID, ItemNames>.Unregister(GlobalEventType.ITEM_ADDED, OnItemAdded);
                    break;
                case TutorialNames.Reward:
                    GlobalEvent.Unregister(GlobalEventType.STAGE_COMPLETED, OnStageCompleted);
                    break;
                case TutorialNames.SkillTree:
                    GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, OnCharacterLevelChanged);
                    break;
                case TutorialNames.Artifact:
                    GlobalEvent<RelicNames>.Unregister(GlobalEventType.ITEM_RELIC_TAKE, OnRelicAdded);
                    break;
                default:
                    break;
            }
        }

        private void OnPlayerCharacterAttackMonster(DamageResult damageResult)
        {
            if (TutorialName == TutorialNames.None)
            {
                return;
            }
            // Every matching event schedules its own one-second timer; SpawnTutorialPopup checks
            // TutorialName again when the timer fires.
            CoroutineNextTimer(DELAY_TIME_SPAWN_TUTORIAL_POPUP, SpawnTutorialPopup);
        }

        private void OnItemAdded(SID itemSID, ItemNames itemName)
        {
            if (TutorialName == TutorialNames.None)
            {
                return;
            }

            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (itemData.IsValid() == false)
            {
                return;
            }

            // Only items whose data type is Equipment start the popup; other added items and items
            // without valid data do nothing.
            if (itemData.Type == ItemTypes.Equipment)
            {
                CoroutineNextTimer(DELAY_TIME_SPAWN_TUTORIAL_POPUP, SpawnTutorialPopup);
            }
        }

        private void OnStageCompleted()
        {
            if (TutorialName == TutorialNames.None)
            {
                return;
            }
            CoroutineNextTimer(DELAY_TIME_SPAWN_TUTORIAL_POPUP, SpawnTutorialPopup);
        }

        private void OnCharacterLevelChanged()
        {
            if (TutorialName == TutorialNames.None)
            {
                return;
            }
            CoroutineNextTimer(DELAY_TIME_SPAWN_TUTORIAL_POPUP, SpawnTutorialPopup);
        }

        private void OnRelicAdded(RelicNames relicName)
        {
            if (TutorialName == TutorialNames.None)
            {
                return;
            }
            CoroutineNextTimer(DELAY_TIME_SPAWN_TUTORIAL_POPUP, SpawnTutorialPopup);
        }

        private void SpawnTutorialPopup()
        {
            // Timers scheduled before the popup closed find None here and spawn nothing.
            if (TutorialName == TutorialNames.None)
            {
                return;
            }
            UIPopup popup = UIManager.Instance.PopupManager.SpawnCenterPopup(UIPopupNames.Tutorial, OnDespawnTutorialPopup);
            if (popup != null)
            {
                (popup as UITutorialPopup).Setup(TutorialName);
            }
        }

        private void OnDespawnTutorialPopup(bool popupResult)
        {
            // The order matters: unregistering must run while TutorialName still names the
            // tutorial, because the switch in UnregisterGlobalEvent picks the handler by it; any
            // later unregister then falls into the default case.
            ProfileInfo.Tutorial.Complete(TutorialName);
            UnregisterGlobalEvent();
            TutorialName = TutorialNames.None;
        }
    }
}
