// Stand-in for UnityEngine.Timeline.AnimationTrack (Unity Timeline): a track that drives an Animator.
namespace UnityEngine.Timeline
{
    public class AnimationTrack : TrackAsset
    {
    }
}
