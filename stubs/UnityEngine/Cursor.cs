// Stand-in for UnityEngine.Cursor, CursorMode and CursorLockMode (Unity engine): the mouse cursor's state.
// SetCursor keeps the texture and hot spot; nothing is drawn.
namespace UnityEngine
{
    public enum CursorMode
    {
        Auto = 0,
        ForceSoftware = 1,
    }

    public enum CursorLockMode
    {
        None = 0,
        Locked = 1,
        Confined = 2,
    }

    public class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }

        internal static Texture2D CurrentTexture { get; private set; }
        internal static Vector2 CurrentHotspot { get; private set; }

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            CurrentTexture = texture;
            CurrentHotspot = hotspot;
        }
    }
}
