/*
 * Plays one of the TimelineObject components found under this object when asked by index, by name,
 * or by a TIMELINE_PLAY global event. Before each play it binds the current player's animator and
 * the camera manager's Cinemachine brain to fixed track names. This lets the same timeline asset
 * work with whichever player exists at run time.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class TimelineGroup : XBehaviour
    {
        private TimelineObject[] _timelineObjects;
        private Coroutine _playCheckCoroutine;

        private readonly TimelineHandler _timelineHandler = new TimelineHandler();

        protected void Awake()
        {
            // The array is cached once. GetComponentsInChildren includes this object and, by
            // default, only active children, so timelines added later or left inactive are not
            // found.
            _timelineObjects = gameObject.GetComponentsInChildren<TimelineObject>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<TimeLineNames>.Register(GlobalEventType.TIMELINE_PLAY, PlayTimeline);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<TimeLineNames>.Unregister(GlobalEventType.TIMELINE_PLAY, PlayTimeline);
        }

        public void PlayTimeline(int index)
        {
            TimelineObject obj = GetTimeline(index);
            if (obj == null)
            {
                return;
            }

            // TryPlay gates the play. When it refuses, nothing is bound and the timeline is left
            // as it is.
            if (obj.TryPlay() == false)
            {
                return;
            }

            PlayerCharacter player = CharacterManager.Instance.Player;
            // Bindings are made by track name and must be set before Play, so the tracks drive the
            // live player and camera.
            _timelineHandler.BindAnimator(obj.TimelineDirector, "Animation Track Player", player.Animator);
            _timelineHandler.BindCinemachine(obj.TimelineDirector, "Cinemachine Track", CameraManager.Instance.GetCinemachineBrain());

            obj.Play();
        }

        public void PlayTimeline(TimeLineNames timelineName)
        {
            TimelineObject obj = GetTimeline(timelineName);
            if (obj == null)
            {
                return;
            }

            if (obj.TryPlay() == false)
            {
                return;
            }

            PlayerCharacter player = CharacterManager.Instance.Player;
            _timelineHandler.BindAnimator(obj.TimelineDirector, "Animation Track Player", player.Animator);
            _timelineHandler.BindCinemachine(obj.TimelineDirector, "Cinemachine Track", CameraManager.Instance.GetCinemachineBrain());

            obj.Play();
        }

        public float GetTimelineDuration(TimeLineNames timelineName)
        { 
            TimelineObject obj = GetTimeline(timelineName);
            if (obj != null)
            {
                return obj.Duration;
            }

            // A missing timeline reports a duration of 0 rather than failing.
            return 0f;
        }

        private TimelineObject GetTimeline(int index)
        {
            if (_timelineObjects.Length > index)
            {
                return _timelineObjects[index];
            }

            return null;
        }

        /// <summary>
        /// A linear search that returns the first match, so when names are duplicated the earliest
        /// component in the cached order wins.
        /// </summary>
        private TimelineObject GetTimeline(TimeLineNames timelineName)
        {
            if (_timelineObjects.Length == 0)
            {
                return null;
            }

            for (int i = 0; i < _timelineObjects.Length; i++)
            {
                TimelineObject obj = _timelineObjects[i];
                if (obj.Name == timelineName)
                {
                    return _timelineObjects[i];
                }
            }

            return null;
        }
    }
}
