// Stand-in for UnityEngine.Timeline.TimelineAsset (Unity Timeline): a list of tracks and a duration. The stand-in
// tracks hold no clips, so a timeline lasts fixedDuration when durationMode is FixedLength and 0 otherwise.
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public class TimelineAsset : PlayableAsset
    {
        public enum DurationMode
        {
            BasedOnClips = 0,
            FixedLength = 1,
        }

        [SerializeField]
        private List<TrackAsset> m_Tracks = new List<TrackAsset>();
        [SerializeField]
        private DurationMode m_DurationMode = DurationMode.BasedOnClips;
        [SerializeField]
        private double m_FixedDuration;

        public DurationMode durationMode
        {
            get { return m_DurationMode; }
            set { m_DurationMode = value; }
        }

        public double fixedDuration
        {
            get { return m_FixedDuration; }
            set { m_FixedDuration = value < 0.0 ? 0.0 : value; }
        }

        public override double duration
        {
            get { return m_DurationMode == DurationMode.FixedLength ? m_FixedDuration : 0.0; }
        }

        public T CreateTrack<T>(string name) where T : TrackAsset, new()
        {
            T track = ScriptableObject.CreateInstance<T>();
            track.name = name;
            m_Tracks.Add(track);
            return track;
        }

        public override IEnumerable<PlayableBinding> outputs
        {
            get
            {
                var bindings = new List<PlayableBinding>();
                foreach (TrackAsset track in m_Tracks)
                {
                    bindings.AddRange(track.outputs);
                }
                return bindings;
            }
        }
    }
}
