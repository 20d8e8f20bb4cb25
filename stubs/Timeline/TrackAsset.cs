// Stand-in for UnityEngine.Timeline.TrackAsset (Unity Timeline): a track of a TimelineAsset; its output is named
// after the track and keyed by the track itself.
using System.Collections.Generic;
using UnityEngine.Playables;

namespace UnityEngine.Timeline
{
    public abstract class TrackAsset : PlayableAsset
    {
        public override double duration
        {
            get { return 0.0; }
        }

        public override IEnumerable<PlayableBinding> outputs
        {
            get
            {
                var binding = new PlayableBinding { streamName = name, sourceObject = this };
                return new[] { binding };
            }
        }
    }
}
