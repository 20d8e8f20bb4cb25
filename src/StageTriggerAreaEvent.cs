/*
 * Moves the player to another stage when they enter the area. Initialize schedules Activate after
 * ColliderActivateDelayTime through CoroutineNextTimer and clears a sent flag. Entering calls
 * MoveToStage only while that flag is clear. MoveToStage first asks TrySpawnWorldmap whether the
 * move should go through the world map popup. Otherwise it moves the profile's stage directly,
 * according to the parent Milestone's destination.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class StageTriggerAreaEvent : TriggerAreaEvent
    {
        public override TriggerAreaEventTypes Type => TriggerAreaEventTypes.Stage;

        /// <summary>
        /// Delay passed to CoroutineNextTimer before Activate runs. Until then IsActive stays
        /// false, and TriggerArea skips this event on enter.
        /// </summary>
        public float ColliderActivateDelayTime;
        public Transform SpawnPoint;
        public Milestone Milestone;

        /// <summary>
        /// Set before any move is attempted, so repeated enters do not start another stage move. It
        /// is cleared only in Initialize.
        /// </summary>
        private bool _isSended = false;

        public override void AutoGetComponents()
        {
            SpawnPoint = this.FindTransform("#Point/SpawnPoint");
            Milestone = this.FindFirstParentComponent<Milestone>();
        }

        public override void AutoNaming()
        {
        }

        public override void Initialize()
        {
            if (IsInitialized)
            {
                return;
            }

            CoroutineNextTimer(ColliderActivateDelayTime, Activate);

            _isSended = false;

            base.Initialize();
        }

        public override void OnAreaEnter()
        {
            base.OnAreaEnter();

            if (!_isSended)
            {
                MoveToStage();
            }
        }

        private void MoveToStage()
        {
            // The flag is set first, so even the unset-destination warning branch uses up the
            // single move.
            _isSended = true;

            if (Milestone != null)
            {
                if (!TrySpawnWorldmap())
                {
                    if (Milestone.Destination == Milestone.Destinations.Prev)
                    {
                        ProfileInfo.Stage.SetMoveType(Stage.StageMoveTypes.Run);
                        ProfileInfo.Stage.MoveToNextStage();
                    }
                    else if (Milestone.Destination == Milestone.Destinations.Next)
                    {
                        ProfileInfo.Stage.SetMoveType(Stage.StageMoveTypes.Run);
                        ProfileInfo.Stage.MoveToNextStage();
                    }
                    else if (Milestone.Destination == Milestone.Destinations.Another)
                    {
                        ProfileInfo.Stage.SetMoveType(Stage.StageMoveTypes.Run);
                        ProfileInfo.Stage.MoveToNextStage(Milestone.AnotherStageName);
                    }
                    else
                    {
                        Log.Warning(LogTags.Stage, "목적지가 설정되지 않아 스테이지를 이동할 수 없습니다.");
                        return;
                    }

                    // Reached only after one of the three destination branches. The
                    // unset-destination branch returns before it.
                    GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
                }
                else
                {
                    SpawnWorldMapPopup();
                }
            }
            else
            {
                // Without a milestone, the stage advances with whatever move type is already set,
                // and no MOVE_TO_STAGE event is sent from this branch.
                if (!TrySpawnWorldmap())
                {
                    ProfileInfo.Stage.MoveToNextStage();
                }
                else
                {
                    SpawnWorldMapPopup();
                }
            }
        }

        /// <summary>
        /// Returns true only when every check passes: the map is not prologue or resurrection, the
        /// destination is not Another, a next stage name exists, its asset validates, and that
        /// stage's area differs from the current one. For example, if the next stage is in the same
        /// area as the current one, it returns false, so the stage changes directly instead of
        /// through the map.
        /// </summary>
        private bool TrySpawnWorldmap()
        {
            if (ProfileInfo.Stage.MapType == Stage.MapTypes.Prologue)
            {
                Log.Info(LogTags.Stage, "현재 스테이지가 프롤로그 스테이지일 경우 월드맵을 통해 이동하지 않습니다.");
                return false;
            }

            if (ProfileInfo.Stage.MapType == Stage.MapTypes.OutgameResurrection)
            {
                Log.Info(LogTags.Stage, "현재 스테이지가 부활 스테이지일 경우 월드맵을 통해 이동하지 않습니다.");
                return false;
            }

            if (Milestone != null && Milestone.Destination == Milestone.Destinations.Another)
            {
                Log.Info(LogTags.Stage, "특정 지역으로 이동이라면 월드맵을 통해 이동하지 않습니다.");
                return false;
            }

            Stage.StageNames nextStageName = ProfileInfo.Stage.GetNextStageName();
            if (nextStageName == Stage.StageNames.None)
            {
                Log.Info(LogTags.Stage, "다음 스테이지를 찾을 수 없다면 월드맵을 통해 이동하지 않습니다.");
                return false;
            }

            StageAsset stageData = ScriptableDataManager.FindStage(nextStageName);
            if (!DataValidator.IsValid(stageData))
            {
                Log.Info(LogTags.Stage, "다음 스테이지의 정보를 찾을 수 없다면 월드맵을 통해 이동하지 않습니다.");
                return false;
            }

            if (ProfileInfo.Stage.CurrentAreaName == stageData.Data.Area)
            {
                Log.Info(LogTags.Stage, "다음 스테이지가 같은 지역일 경우 월드맵을 통해 이동하지 않습니다.");
                return false;
            }

            return true;
        }

        private void SpawnWorldMapPopup()
        {
            UserInterface.UIPopup popup = XStaticBehaiour<UserInterface.UIManager>.Instance.PopupManager.SpawnUnclosablePopup(UserInterface.UIPopupNames.WorldMap);

            if (popup != null)
            {
                UserInterface.UIWorldMapPopup worldMapPopup = popup as UserInterface.UIWorldMapPopup;

                if (worldMapPopup != null)
                {
                    // The world map popup is set up with false. A popup of another type is left
                    // unconfigured.
                    worldMapPopup.Setup(false);
                }
            }
        }
    }
}
