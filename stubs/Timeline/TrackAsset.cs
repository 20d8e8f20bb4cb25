// Stand-in for UnityEngine.Timeline.TrackAsset (Unity Timeline): a track of a TimelineAsset; its output is named
// after the track and keyed by the track itself.
using System;
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public abstract class TrackAsset : PlayableAsset
    {
        [SerializeField]
        private bool m_Muted;

        public bool muted
        {
            get { return m_Muted; }
            set { m_Muted = value; }
        }

        public TimelineAsset timelineAsset { get; internal set; }

        public override double duration
        {
            get { return 0.0; }
        }

        internal virtual Type OutputType
        {
            get { return null; }
        }

        public override IEnumerable<PlayableBinding> outputs
        {
            get
            {
                var binding = new PlayableBinding { streamName = name, sourceObject = this };
                binding.outputTargetType = OutputType;
                return new[] { binding };
            }
        }
    }
}
