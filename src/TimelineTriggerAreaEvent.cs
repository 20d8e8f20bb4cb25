/*
 * Requests a timeline through the TIMELINE_PLAY global event when the player enters the area, then
 * runs the OnEnter callbacks. TimelineName and TimelineNameString mirror each other: AutoSetting
 * writes the name, and OnValidate parses it back. Deactivating the event also invokes OnDeactive.
 */
using BeldeRen;
using UnityEngine.Events;

namespace ObmeRix
{
    public class TimelineTriggerAreaEvent : TriggerAreaEvent
    {
        public override TriggerAreaEventTypes Type => TriggerAreaEventTypes.Timeline;

        public TimeLineNames TimelineName;
        public string TimelineNameString;

        public bool DeactiveIfKilledBoss;
        public BossCharacterSpawner Spawner;
        public UnityEvent OnDeactive;

        private void OnValidate()
        {
            BeldeRen.TSEnumEx.ConvertTo(ref TimelineName, TimelineNameString);
        }

        public override void AutoSetting()
        {
            // Unlike the dialogue event, this writes the string even when the name is None.
            TimelineNameString = TimelineName.ToString();
        }

        public override void AutoNaming()
        {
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

            if (OnDeactive != null)
            {
                OnDeactive.Invoke();
            }
        }

        public override void OnAreaEnter()
        {
            Log.Info(LogTags.AreaEvent, "{0}, 타임라인 감지 영역에 진입했습니다.", Type);

            // None means no timeline is requested, but the OnEnter callbacks still run.
            if (TimelineName != TimeLineNames.None)
            {
                GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, TimelineName);
            }

            base.OnAreaEnter();
        }
    }
}
