// Stand-in for UnityEngine.Timeline.AnimationTrack (Unity Timeline): a track that drives an Animator.
using System;

namespace UnityEngine.Timeline
{
    public class AnimationTrack : TrackAsset
    {
        internal override Type OutputType
        {
            get { return typeof(Animator); }
        }
    }
}
