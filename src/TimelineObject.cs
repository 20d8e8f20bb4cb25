using System.Collections;
using BeldeRen;
using UnityEngine;
using UnityEngine.Playables;

namespace ObmeRix
{
    /// <summary>
    /// One cutscene under a TimelineGroup: its name and the director that plays it. When it has
    /// played its whole length it sends TIMELINE_COMPLETED with its name, which the boss spawner
    /// waiting for its intro, the cinematic objects and the shrines listen for.
    /// </summary>
    public class TimelineObject : XBehaviour
    {
        public TimeLineNames Name;
        public PlayableDirector TimelineDirector;

        public float Duration => TimelineDirector != null ? (float)TimelineDirector.duration : 0f;

        public override void AutoGetComponents()
        {
            TimelineDirector = GetComponent<PlayableDirector>();
        }

        /// <summary>
        /// Refuses when there is no director or the cutscene is already playing, so a second
        /// request never restarts it.
        /// </summary>
        public bool TryPlay()
        {
            if (TimelineDirector == null)
            {
                Log.Warning("타임라인을 재생할 수 없습니다. 디렉터가 없습니다. {0}", Name);
                return false;
            }

            return TimelineDirector.state != PlayState.Playing;
        }

        public void Play()
        {
            Log.Info("타임라인을 재생합니다. {0}", Name);
            TimelineDirector.time = 0;
            TimelineDirector.Play();
            StartXCoroutine(ProcessComplete());
        }

        private IEnumerator ProcessComplete()
        {
            yield return new WaitForSeconds(Duration);

            Log.Info("타임라인 재생을 완료합니다. {0}", Name);
            GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_COMPLETED, Name);
        }
    }
}
