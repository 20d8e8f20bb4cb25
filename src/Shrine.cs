/*
 * An altar that accepts the HolyRelic quest item. When the KillTormentor timeline completes, the
 * shrine is unlocked and activated. Operating requires the relic: it removes the relic from the
 * inventory and requests the OperateShrine timeline. When that timeline completes, all three
 * animators play Operated and the shrine is marked as operated. The visible change therefore waits
 * for the timeline to finish, not for the operate call.
 */
namespace ObmeRix
{
    using ObmeRix.Data;
    using BeldeRen;
    using UnityEngine;

    public class Shrine : MapObject
    {
        public Animator CandlesAnimator;
        public Animator CoverAnimator;
        public Animator RelicAnimator;

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<TimeLineNames>.Register(GlobalEventType.TIMELINE_COMPLETED, OnTimelineCompleted);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<TimeLineNames>.Unregister(GlobalEventType.TIMELINE_COMPLETED, OnTimelineCompleted);
        }

        // 타임라인 연출 완료 후에 실행 이벤트.
        private void OnTimelineCompleted(TimeLineNames timelineName)
        {
            if (timelineName == TimeLineNames.KillTormentor)
            {
                OnBossDeath();
            }
            else if (timelineName == TimeLineNames.OperateShrine)
            {
                ForceOperate();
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

        public override bool TryOperate(TSCharacter character = null)
        {
            // Without the relic the base check is never reached, so the shrine cannot be operated.
            if (DetermineHaveQuestItem(ItemNames.HolyRelic))
            {
                if (base.TryOperate(character))
                {
                    return true;
                }
            }

            return false;
        }

        protected override void OnOperate()
        {
            // Base OnOperate is not called. The relic is consumed before the timeline is
            // requested.
            Deselect();
            DiscardItem(ItemNames.HolyRelic);

            GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, TimeLineNames.OperateShrine);
        }

        private void ForceOperate()
        {
            CandlesAnimator?.Play("Operated");
            CoverAnimator?.Play("Operated");
            RelicAnimator?.Play("Operated");
            // IsOperated is set here, after the timeline has finished, rather than in OnOperate.
            IsOperated = true;
        }

        private void DiscardItem(ItemNames itemName)
        {
            // 제단에 삽입
            ProfileInfo.Inventory.RemoveItem(itemName);
        }

        private void OnBossDeath()
        {
            // Unlock runs first, then Activate, both only after the boss timeline has completed.
            Unlock();
            Activate();
        }
    }
}
