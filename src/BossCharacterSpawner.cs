/*
 * Puts the boss character that already sits under this spawner into play, rather than creating a
 * new one. StartSpawnCharacter hands that boss to the base setup, either when called directly or
 * when a chosen timeline reports that it has completed. The boss always targets the player camp.
 * When the boss dies, the base death handling runs first and then a timeline is requested; once a
 * death quest is completed, a timeline for a repeat death is preferred. Each enum setting has a
 * string mirror, and AutoSetting and OnValidate keep the two in step.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 보스 캐릭터를 생성하는 스포너.
    /// </summary>
    public class BossCharacterSpawner : CharacterSpawner
    {
        /// <summary>
        /// Filled from child objects by AutoGetComponents. StartSpawnCharacter and
        /// SetPositionOfSpawnedCharacter do nothing while it is null.
        /// </summary>
        public BossCharacter BossCharacter;

        public TimeLineNames SpawnTriggerTimelineName;

        public TimeLineNames TimelineNameOnDeath;

        public TimeLineNames TimelineNameOnSecondOrMoreDeath;

        public QuestNames DeathQuestName;

        /// <summary>
        /// Copied into the boss position when SetPositionOfSpawnedCharacter is called.
        /// </summary>
        public Vector3 TargetPositionOnTimeline;

        /// <summary>
        /// 보스를 생성하기 위해 GlobalCallback을 호출할 타임라인 대표 이름.
        /// </summary>
        public string SpawnTriggerTimelineNameString;

        /// <summary>
        /// 보스가 사망했을 때 연출할 타임라인 대표 이름.
        /// </summary>
        public string TimelineNameOnDeathString;

        public string TimelineNameOnSecondOrMoreDeathAsString;

        public string DeathQuestNameAsString;

        public override void AutoGetComponents()
        {
            BossCharacter = GetComponentInChildren<BossCharacter>();
        }

        /// <summary>
        /// 자동으로 설정합니다.
        /// </summary>
        public override void AutoSetting()
        {
            // These three settings make OnSpawnCharacter start the target search with the player
            // as target and lock the character to that camp. Each enum below that is None leaves
            // its string mirror unchanged.
            SetTargetOnSpawn = true;
            FixedTargetCharacterCamp = true;
            TargetCharacterCamp = CharacterCamps.Player;

            if (TimelineNameOnDeath != TimeLineNames.None)
            {
                TimelineNameOnDeathString = TimelineNameOnDeath.ToString();
            }

            if (TimelineNameOnSecondOrMoreDeath != TimeLineNames.None)
            {
                TimelineNameOnSecondOrMoreDeathAsString = TimelineNameOnSecondOrMoreDeath.ToString();
            }

            if (SpawnTriggerTimelineName != TimeLineNames.None)
            {
                SpawnTriggerTimelineNameString = SpawnTriggerTimelineName.ToString();
            }

            if (DeathQuestName != QuestNames.None)
            {
                DeathQuestNameAsString = DeathQuestName.ToString();
            }
        }

        public override void AutoNaming()
        {
        }

        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref TimelineNameOnDeath, TimelineNameOnDeathString);
            TSEnumEx.ConvertTo(ref TimelineNameOnSecondOrMoreDeath, TimelineNameOnSecondOrMoreDeathAsString);
            TSEnumEx.ConvertTo(ref SpawnTriggerTimelineName, SpawnTriggerTimelineNameString);
            TSEnumEx.ConvertTo(ref DeathQuestName, DeathQuestNameAsString);
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // Subscribes only when a trigger timeline is set. UnregisterGlobalEvent makes the same
            // test, so the two calls stay paired as long as the field is not changed in between.
            if (SpawnTriggerTimelineName != TimeLineNames.None)
            {
                GlobalEvent<TimeLineNames>.Register(GlobalEventType.TIMELINE_COMPLETED, OnCompletedTimeline);
            }
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            if (SpawnTriggerTimelineName != TimeLineNames.None)
            {
                GlobalEvent<TimeLineNames>.Unregister(GlobalEventType.TIMELINE_COMPLETED, OnCompletedTimeline);
            }
        }

        private void OnCompletedTimeline(TimeLineNames timeLineName)
        {
            // Completion of any other timeline is ignored.
            if (timeLineName == SpawnTriggerTimelineName)
            {
                StartSpawnCharacter();
            }
        }

        /// <summary>
        /// Skips the base name lookup, the elite upgrade, the effect delay and the random spawn
        /// position, so the existing boss stays where it is.
        /// </summary>
        public override void StartSpawnCharacter()
        {
            if (BossCharacter != null)
            {
                SpawnedCharacter = BossCharacter;
                OnSpawnCharacter();
            }
        }

        protected override void OnDeathCharacter()
        {
            // The base runs first: it clears SpawnedCharacter, fires the death events and
            // schedules a respawn if UseRespawn is set.
            base.OnDeathCharacter();

            // Example: if DeathQuestName is set and completed, the repeat-death timeline plays
            // when it is set, and otherwise the first-death timeline plays. If the quest is None
            // or not yet completed, only TimelineNameOnDeath is considered.
            if (DeathQuestName != QuestNames.None && ProfileInfo.Quest.IsCompleted(DeathQuestName))
            {
                if (TimelineNameOnSecondOrMoreDeath != TimeLineNames.None)
                {
                    GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, TimelineNameOnSecondOrMoreDeath);
                    return;
                }

                if (TimelineNameOnDeath != TimeLineNames.None)
                {
                    GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, TimelineNameOnDeath);
                    return;
                }

                return;
            }

            if (TimelineNameOnDeath != TimeLineNames.None)
            {
                GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, TimelineNameOnDeath);
            }
        }

        public void SetPositionOfSpawnedCharacter()
        {
            if (BossCharacter != null)
            {
                BossCharacter.position = TargetPositionOnTimeline;
            }
        }
    }
}
