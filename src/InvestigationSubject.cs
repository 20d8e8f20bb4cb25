/*
 * Marks the object as operated, plays an optional timeline and, after a set delay, broadcasts a
 * global operate event that carries this object's name.
 */
namespace ObmeRix
{
    using BeldeRen;
    using UnityEngine;

    /// <summary>
    /// 캐릭터가 조사할 수 있는 오브젝트(보물 상자, 벽 등)
    /// </summary>
    public class InvestigationSubject : MapObject
    {
        #region Field

        public float OperateDealyTime;
        public TimelineGroup TimelineGroup;
        public TimeLineNames TimeLineName;

        #endregion Field

        #region ITarget

        public override string GetInteractionString()
        {
            return Data.JsonDataManager.FindStringClone("Investigate");
        }

        protected override void OnOperate()
        {
            base.OnOperate();

            // 이벤트 후킹용 타임라인 재생
            TimelineGroup?.PlayTimeline(TimeLineName);

            // The global event goes out only after OperateDealyTime has passed. Listeners
            // therefore hear of the operation once the timeline started above has had that long to
            // run.
            CoroutineNextTimer(OperateDealyTime, SendGlobalEvent);
        }

        private void SendGlobalEvent()
        {
            GlobalEvent<MapObjectNames>.Send(GlobalEventType.PLAYER_CHARACTER_OPERATE_MAP_OBJECT, Name);
        }

        #endregion ITarget
    }
}
