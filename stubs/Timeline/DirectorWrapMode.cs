// Stand-in for UnityEngine.Playables.DirectorWrapMode (Unity engine): what a PlayableDirector does at the end of
// its asset.
namespace UnityEngine.Playables
{
    public enum DirectorWrapMode
    {
        Hold = 0,
        Loop = 1,
        None = 2,
    }
}
