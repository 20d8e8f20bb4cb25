// Stand-in for UnityEngine.Screen, UnityEngine.Resolution and UnityEngine.FullScreenMode (Unity engine): a
// 1920x1080 full-screen window by default. SetResolution and fullScreenMode change what later reads return.
using System;

namespace UnityEngine
{
    public enum FullScreenMode
    {
        ExclusiveFullScreen = 0,
        FullScreenWindow = 1,
        MaximizedWindow = 2,
        Windowed = 3,
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    public sealed class Screen
    {
        private static int s_Width = 1920;
        private static int s_Height = 1080;
        private static FullScreenMode s_Mode = FullScreenMode.FullScreenWindow;

        public static int width => s_Width;
        public static int height => s_Height;

        public static Resolution currentResolution => new Resolution { width = s_Width, height = s_Height, refreshRate = 60 };

        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1366, height = 768, refreshRate = 60 },
            new Resolution { width = 1600, height = 900, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
            new Resolution { width = 2560, height = 1440, refreshRate = 60 },
            new Resolution { width = 3840, height = 2160, refreshRate = 60 },
        };

        public static bool fullScreen
        {
            get => s_Mode != FullScreenMode.Windowed;
            set => s_Mode = value ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed;
        }

        public static FullScreenMode fullScreenMode
        {
            get => s_Mode;
            set => s_Mode = value;
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            SetResolution(width, height, fullscreen ? FullScreenMode.FullScreenWindow : FullScreenMode.Windowed);
        }

        public static void SetResolution(int width, int height, FullScreenMode fullscreenMode)
        {
            s_Width = Math.Max(1, width);
            s_Height = Math.Max(1, height);
            s_Mode = fullscreenMode;
        }
    }
}
