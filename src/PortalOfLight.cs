/*
 * Drives a portal that the player opens by drawing a sword and then enters to reach another stage
 * or area. Initialization picks one of three states from the profile: opened (MeetGahaz quest
 * done), unlocked (sword held) or locked. Completing the UseSwordOfLight timeline also unlocks it.
 * Operating starts one of two coroutines: the first visit plays the full sequence of pushing the
 * player, drawing the sword and opening the gate, while an opened portal only pushes and enters.
 * Both restore input and then request the stage move. Once a coroutine handle is stored,
 * TryOperate refuses further operation.
 */
namespace ObmeRix
{
    using System.Collections;
    using ObmeRix.Data;
    using ObmeRix.Setting;
    using BeldeRen;
    using UnityEngine;

    //----------------------------------------------------------------------|
    // 빛의 문
    //----------------------------------------------------------------------|
    public class PortalOfLight : MapObject
    {
        #region Field

        /// <summary>
        /// The point the player is pushed toward and made to face. It is also the reference for the
        /// arrival-distance checks.
        /// </summary>
        public Transform TeleportPoint;
        public PositionGroup MovePositionGroup;

        /// <summary>
        /// Each destination enum has a string mirror. AutoSetting copies non-zero enum values into
        /// the strings, and OnValidate parses the strings back into the enums. The same pairing
        /// applies to the stage and area fields below.
        /// </summary>
        public FVNames MoveToDestinationFV;
        public string MoveToDestinationFVString;

        public Stage.StageNames StageDestination;
        public string StageDestinationString;

        public Stage.AreaNames AreaDestination;
        public string AreaDestinationString;

        /// <summary>
        /// Trigger names on the player's animator, not on the portal's own animator.
        /// </summary>
        private const string PLAYER_ANIMATOR_OPERATE_PARAMETER_NAME = "DrawSwordOfLu";
        private const string PLAYER_ANIMATOR_ENTER_PARAMETER_NAME = "EnterPortalOfLight";

        /// <summary>
        /// Once assigned, TryOperate returns false for every later call. Nothing in this class
        /// resets it.
        /// </summary>
        private Coroutine _operateCoroutine;

        /// <summary>
        /// True only after ForceOperate. OnOperate uses it to choose the short entry sequence over
        /// the full one.
        /// </summary>
        private bool _isOpened;

        #endregion Field

        #region XBehaviour

        public override void AutoGetComponents()
        {
            TeleportPoint = this.FindTransform("#Point/TeleportPoint");
            MovePositionGroup = GetComponentInChildren<PositionGroup>();
        }

        public override void AutoSetting()
        {
            // Zero counts as "not set", so an unset enum leaves its string untouched.
            if (MoveToDestinationFV != 0)
            {
                MoveToDestinationFVString = MoveToDestinationFV.ToString();
            }

            if (StageDestination != 0)
            {
                StageDestinationString = StageDestination.ToString();
            }

            if (AreaDestination != 0)
            {
                AreaDestinationString = AreaDestination.ToString();
            }
        }

        protected override void OnValidate()
        {
            base.OnValidate();

            // The reverse of AutoSetting: each string is parsed back into its enum field.
            TSEnumEx.ConvertTo(ref MoveToDestinationFV, MoveToDestinationFVString);
            TSEnumEx.ConvertTo(ref StageDestination, StageDestinationString);
            TSEnumEx.ConvertTo(ref AreaDestination, AreaDestinationString);
        }

        /// <summary>
        /// Overridden with an empty body, so the base naming step is not run for this portal.
        /// </summary>
        public override void AutoNaming()
        {
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<TimeLineNames>.Register(GlobalEventType.TIMELINE_COMPLETED, OnCompleteTimeline);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<TimeLineNames>.Unregister(GlobalEventType.TIMELINE_COMPLETED, OnCompleteTimeline);
        }

        #region EventFunction

        private void OnCompleteTimeline(TimeLineNames timeLineName)
        {
            // Only the sword timeline unlocks the portal. Any other completed timeline is ignored.
            if (timeLineName == TimeLineNames.UseSwordOfLight)
            {
                Unlock();
            }
        }

        #endregion EventFunction

        public override void Initialization()
        {
            base.Initialization();

            // A completed MeetGahaz quest takes priority over holding the sword. Unlock runs
            // before ForceOperate, so the portal starts both usable and already open.
            if (ProfileInfo.Quest.IsCompleted(QuestNames.MeetGahaz))
            {
                Unlock();
                ForceOperate();
            }
            else if (ProfileInfo.Inventory.Contains(ItemNames.SwordOfLu))
            {
                Unlock();
            }
            else
            {
                Lock();
            }
        }

        public override void Activate()
        {
            base.Activate();
        }

        public override void Deactivate()
        {
            base.Deactivate();

            // nothing
        }

        #endregion XBehaviour

        #region ITarget

        public override bool TryOperate(TSCharacter character = null)
        {
            if (_operateCoroutine != null)
            {
                return false;
            }

            return base.TryOperate(character);
        }

        protected override void OnOperate()
        {
            base.OnOperate();

            // On the first full opening the MeetGahaz quest is completed. Later Initialization
            // calls therefore take the opened branch and use the short sequence.
            if (_isOpened)
            {
                _operateCoroutine = StartXCoroutine(ProcessShortMoveToStage());
            }
            else
            {
                ProfileInfo.Quest.Complete(QuestNames.MeetGahaz);
                _operateCoroutine = StartXCoroutine(ProcessMoveToStage());
            }
        }

        private void ForceOperate()
        {
            _isOpened = true;
            // Fires the Opened trigger, not the Open trigger used during the full sequence, so the
            // gate appears open without replaying the opening.
            Animator.UpdateAnimatorTriggerIfExists("Opened");
            MovePositionGroup.GetPosition(position);
        }

        private IEnumerator ProcessMoveToStage()
        {
            // Character input stays blocked through every wait below and is released just before
            // the stage move.
            Singleton<GameSetting>.Instance.Input.BlockCharacterInput();

            ForceVelocityAsset asset = ScriptableDataManager.FindForceVelocity(MoveToDestinationFV);
            // First push, with isDamageRight false. The wait matches the asset's ForceDuration, so
            // the next step starts when the push should be over. The whole block is skipped if the
            // player is already close enough.
            if (TryStartForceVelocity(asset, Singleton<CharacterManager>.Instance.Player.position))
            {
                StartForceVelocity(asset, false);
                yield return new WaitForSeconds(asset.Data.ForceDuration);
            }

            Singleton<CharacterManager>.Instance.Player.Face(TeleportPoint.position);
            Singleton<CharacterManager>.Instance.Player.Animator.UpdateAnimatorTriggerIfExists(PLAYER_ANIMATOR_OPERATE_PARAMETER_NAME);

            // Fixed waits: 1.8 s for the sword draw, 1.8 s after the Open trigger and 1.6 s for
            // the enter animation. That is about 5.2 s plus any push durations.
            yield return new WaitForSeconds(1.8f);
            Animator.UpdateAnimatorTriggerIfExists("Open");

            yield return new WaitForSeconds(1.8f);

            // The same asset is looked up again and checked against the player's new position. A
            // second push, with isDamageRight true, happens only if the first did not bring the
            // player within range.
            asset = ScriptableDataManager.FindForceVelocity(MoveToDestinationFV);
            if (TryStartForceVelocity(asset, Singleton<CharacterManager>.Instance.Player.position))
            {
                StartForceVelocity(asset, true);
                yield return new WaitForSeconds(asset.Data.ForceDuration);
            }

            Singleton<CharacterManager>.Instance.Player.Animator.UpdateAnimatorTriggerIfExists(PLAYER_ANIMATOR_ENTER_PARAMETER_NAME);
            yield return new WaitForSeconds(1.6f);

            Singleton<GameSetting>.Instance.Input.UnblockCharacterInput();
            MoveToStage();
        }

        /// <summary>
        /// Shares the ending of the full sequence but skips the first push and the gate opening.
        /// The player faces the point, gets one push and enters, which takes about 1.6 s plus the
        /// push.
        /// </summary>
        private IEnumerator ProcessShortMoveToStage()
        {
            Singleton<GameSetting>.Instance.Input.BlockCharacterInput();
            Singleton<CharacterManager>.Instance.Player.Face(TeleportPoint.position);

            ForceVelocityAsset asset = ScriptableDataManager.FindForceVelocity(MoveToDestinationFV);
            if (TryStartForceVelocity(asset, Singleton<CharacterManager>.Instance.Player.position))
            {
                StartForceVelocity(asset, true);
                yield return new WaitForSeconds(asset.Data.ForceDuration);
            }

            Singleton<CharacterManager>.Instance.Player.Animator.UpdateAnimatorTriggerIfExists(PLAYER_ANIMATOR_ENTER_PARAMETER_NAME);
            yield return new WaitForSeconds(1.6f);

            Singleton<GameSetting>.Instance.Input.UnblockCharacterInput();
            MoveToStage();
        }

        private void MoveToStage()
        {
            // A stage destination takes priority. An area destination is resolved through
            // FindStageName with 0. If both are zero, or the lookup returns zero, no move is made,
            // although input has already been unblocked.
            if (StageDestination != 0)
            {
                MoveToNextStage(StageDestination);
            }
            else if (AreaDestination != 0)
            {
                Stage.StageNames stageName = ProfileInfo.Stage.FindStageName(AreaDestination, 0);
                if (stageName != 0)
                {
                    MoveToNextStage(stageName);
                }
            }
        }

        private void MoveToNextStage(Stage.StageNames stageName)
        {
            // The move type is set before the move is requested. MOVE_TO_STAGE is then broadcast
            // to the listeners.
            ProfileInfo.Stage.SetMoveType(Stage.StageMoveTypes.Gate);
            ProfileInfo.Stage.MoveToNextStage(stageName);

            GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
        }

        /// <summary>
        /// 강제 이동 데이터가 유효하며, 차이가 ArriveDistance 보다 크면 강제 이동 시작.
        /// </summary>
        private bool TryStartForceVelocity(ForceVelocityAsset asset, Vector3 playerPosition)
        {
            // An invalid asset means no push. IsStopOnArrive compares the full 2D distance, while
            // IsStopOnArriveX compares only the horizontal gap. With neither flag set, the push
            // always starts. Example: player at (0,0), point at (3,4), ArriveDistance 1 gives a
            // distance of 5, so the push starts. A distance exactly equal to ArriveDistance also
            // starts it.
            if (!asset.IsValid())
            {
                return false;
            }

            if (asset.Data.IsStopOnArrive)
            {
                if (Vector2.Distance(playerPosition, TeleportPoint.position) < asset.Data.ArriveDistance)
                {
                    return false;
                }
            }
            else if (asset.Data.IsStopOnArriveX)
            {
                if (playerPosition.x.GetDifference(TeleportPoint.position.x) < asset.Data.ArriveDistance)
                {
                    return false;
                }
            }

            return true;
        }

        private void StartForceVelocity(ForceVelocityAsset asset, bool isDamageRight)
        {
            CharacterForceVelocity forceVelocity = Singleton<CharacterManager>.Instance.Player.FindAbility<CharacterForceVelocity>();
            if (forceVelocity != null)
            {
                // The push starts only when the player has no current force velocity (name 0).
                // Otherwise it is skipped, but the calling coroutine still waits the full
                // ForceDuration.
                if (forceVelocity.CurrentForceVelocityName == 0)
                {
                    forceVelocity.StartForceVelocity(asset, isDamageRight, this);
                }
            }
        }

        #endregion ITarget
    }
}
