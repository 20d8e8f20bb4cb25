using BeldeRen;
using UnityEngine;

namespace ObmeRix.Setting
{
    /// <summary>
    /// Screen settings. VSync is kept in GamePrefs; the resolution rate follows the window size
    /// and is refreshed every frame by GameManager.
    /// </summary>
    public class GameVideo
    {
        /// <summary>
        /// Width of the canvas the UI is laid out for. A 3840 wide screen gives a rate of 0.5.
        /// </summary>
        private const float REFERENCE_SCREEN_WIDTH = 1920f;

        public bool UseVSync { get; private set; } = true;

        /// <summary>
        /// Canvas units per screen pixel, used to turn the mouse position into canvas space.
        /// </summary>
        public float ResolutionRate { get; private set; } = 1f;

        public void Load()
        {
            if (GamePrefs.HasKey(GamePrefTypes.VIDEO_VSYNC))
            {
                UseVSync = GamePrefs.GetBool(GamePrefTypes.VIDEO_VSYNC);
            }

            ApplyVSync();
            RefreshResolutionRate();

            Log.Info(LogTags.Setting, "[Video] 비디오 설정을 불러옵니다. VSync:{0}", UseVSync);
        }

        public void SwitchVSync()
        {
            UseVSync = !UseVSync;
            GamePrefs.SetBool(GamePrefTypes.VIDEO_VSYNC, UseVSync);
            ApplyVSync();
        }

        /// <summary>
        /// A window with no width yet keeps the previous rate.
        /// </summary>
        public void RefreshResolutionRate()
        {
            if (Screen.width > 0)
            {
                ResolutionRate = REFERENCE_SCREEN_WIDTH / Screen.width;
            }
        }

        private void ApplyVSync()
        {
            QualitySettings.vSyncCount = UseVSync ? 1 : 0;
        }
    }
}
