// Stand-in for UnityEngine.Playables.PlayableBinding (Unity engine): one output of a playable asset (a timeline
// track), by name, with the key object a director binds a scene object to.
namespace UnityEngine.Playables
{
    public struct PlayableBinding
    {
        public string streamName { get; set; }
        public Object sourceObject { get; set; }
    }
}
