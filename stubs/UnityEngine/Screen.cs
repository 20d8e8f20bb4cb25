// Stand-in for UnityEngine.Screen and UnityEngine.FullScreenMode (Unity engine): a 1920x1080 full-screen
// window by default. SetResolution and fullScreenMode change what later reads return.
using System;

namespace UnityEngine
{
    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1,
        Windowed = 3,
    }

    public sealed class Screen
    {
        private static int s_Width = 1920;
        private static int s_Height = 1080;
        private static FullScreenMode s_Mode = FullScreenMode.FullScreenWindow;

        public static int width => s_Width;
        public static int height => s_Height;

        public static FullScreenMode fullScreenMode
        {
            get => s_Mode;
            set => s_Mode = value;
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = Math.Max(1, width);
            s_Height = Math.Max(1, height);
            s_Mode = fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
        }
    }
}
