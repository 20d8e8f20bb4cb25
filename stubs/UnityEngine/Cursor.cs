// Stand-in for UnityEngine.Cursor and CursorMode (Unity engine): the mouse cursor's visibility. Nothing is
// drawn, so SetCursor keeps nothing.
namespace UnityEngine
{
    public enum CursorMode
    {
        ForceSoftware = 1,
    }

    public class Cursor
    {
        public static bool visible { get; set; } = true;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
        }
    }
}
