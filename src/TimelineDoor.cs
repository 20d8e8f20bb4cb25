/*
 * Blocks or opens a passage in response to global timeline events. When LockTimelineNameOnPlay
 * starts playing, the door collider is enabled and the animator's IsLocked bool is set. When
 * UnlockTimelineNameOnComplete or any name in UnlockTimelineNamesOnComplete completes, the
 * collider is disabled and IsLocked is cleared. Start flags can choose the first state, and each
 * enum field is mirrored in a string field that OnValidate converts back into the enum.
 */
using System.Linq;
using BeldeRen;
using UnityEngine;
namespace ObmeRix
{
    public class TimelineDoor : XBehaviour
    {
        public TimeLineNames LockTimelineNameOnPlay; 	     /// <summary> 타임라인 재생 시 잠금 </summary>
        public TimeLineNames UnlockTimelineNameOnComplete; 	 /// <summary> 타임라인 완료 시 잠금 해제 </summary>
        public TimeLineNames[] UnlockTimelineNamesOnComplete; /// <summary> 투 타임라인 완료 시 잠금 해제 </summary>
        public string LockTimelineNameOnPlayString; 	     /// <summary> 타임라인 재생 시 잠금 </summary>
        public string UnlockTimelineNameOnCompleteString; 	 /// <summary> 타임라인 완료 시 잠금 해제 </summary>
        public string[] UnlockTimelineNamesOnCompleteAsString; /// <summary> 투 타임라인 완료 시 잠금 해제 </summary>
        public bool DefaultLockOnStart;                    /// <summary> 시작부터 잠금 </summary>
        public bool DefaultUnlockOnStart;                  /// <summary> 시작부터 잠금 해제 </summary>
        public Animator DoorAnimator; 	          /// <summary> 닫힘 여부 </summary>
        public Collider2D DoorCollider; 	             /// <summary> 충돌 체크 </summary>

        public override void AutoGetComponents()
        {
            DoorAnimator = GetComponentInChildren<Animator>();
            DoorCollider = GetComponentInChildren<Collider2D>();
        }

        public override void AutoSetting()
        {
            if (DoorCollider != null)
            {
                // The collider must be solid, not a trigger, for an enabled collider to block
                // movement.
                DoorCollider.isTrigger = false;
            }
            if (LockTimelineNameOnPlay != TimeLineNames.None)
            {
                LockTimelineNameOnPlayString = LockTimelineNameOnPlay.ToString();
            }
            if (UnlockTimelineNameOnComplete != TimeLineNames.None)
            {
                UnlockTimelineNameOnCompleteString = UnlockTimelineNameOnComplete.ToString();
            }
            // The string array is rewritten only when the enum array has valid entries; otherwise
            // the old string array stays.
            if (UnlockTimelineNamesOnComplete.IsValidArray())
            {
                UnlockTimelineNamesOnCompleteAsString = StringEx.GetStringArray(UnlockTimelineNamesOnComplete);
            }
        }
        private void OnValidate()
        {
            // OnValidate runs in the editor and converts the string fields back into the enum
            // fields.
            TSEnumEx.ConvertTo(ref LockTimelineNameOnPlay, LockTimelineNameOnPlayString);
            TSEnumEx.ConvertTo(ref UnlockTimelineNameOnComplete, UnlockTimelineNameOnCompleteString);
            TSEnumEx.ConvertTo(ref UnlockTimelineNamesOnComplete, UnlockTimelineNamesOnCompleteAsString);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Lock wins when both flags are set; with neither flag, the door keeps its authored
            // collider and animator state.
            if (DefaultLockOnStart)
            {
                Lock();
            }
            else if (DefaultUnlockOnStart)
            {
                Unlock();
            }
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<TimeLineNames>.Register(GlobalEventType.TIMELINE_PLAY, OnPlayTimeline);
            GlobalEvent<TimeLineNames>.Register(GlobalEventType.TIMELINE_COMPLETED, OnCompleteTimeline);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<TimeLineNames>.Unregister(GlobalEventType.TIMELINE_PLAY, OnPlayTimeline);
            GlobalEvent<TimeLineNames>.Unregister(GlobalEventType.TIMELINE_COMPLETED, OnCompleteTimeline);
        }

        private void OnPlayTimeline(TimeLineNames timelineName)
        {
            if (timelineName == LockTimelineNameOnPlay)
            {
                Lock();
            }
        }

        private void OnCompleteTimeline(TimeLineNames timelineName)
        {
            // A name that matches both the single field and the array unlocks once, through the
            // first branch.
            if (timelineName == UnlockTimelineNameOnComplete)
            {
                Unlock();
            }
            else if (UnlockTimelineNamesOnComplete.Contains(timelineName))
            {
                Unlock();
            }
        }

        private void Lock()
        {
            if (DoorCollider != null)
            {
                // Locking enables the collider and sets IsLocked; each step is skipped when its
                // component is missing.
                DoorCollider.enabled = true;
            }
            if (DoorAnimator != null)
            {
                DoorAnimator.UpdateAnimatorBoolIfExists("IsLocked", true);
            }
        }

        private void Unlock()
        {
            if (DoorCollider != null)
            {
                // Unlocking disables the collider, so the door no longer blocks.
                DoorCollider.enabled = false;
            }

            if (DoorAnimator != null)
            {
                DoorAnimator.UpdateAnimatorBoolIfExists("IsLocked", false);
            }
        }
    }
}
