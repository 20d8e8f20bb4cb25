// Stand-in for UnityEngine.Video.VideoClip (Unity engine): a video asset (the blank art placeholder; no frames).
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        private VideoClip()
        {
        }
    }
}
