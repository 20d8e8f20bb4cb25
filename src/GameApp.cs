using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// The game's application object. It boots the game once, before the first scene runs, and
    /// holds the save data (data) for the whole run. The scene's GameManager is found on demand,
    /// since each playing scene brings its own.
    /// </summary>
    public class GameApp : XGameApp
    {
        private GameManager _gameManager;

        public static GameApp Instance
        {
            get { return Current as GameApp; }
        }

        /// <summary>
        /// The save slots, read from the save file during the boot.
        /// </summary>
        public GameData data { get; private set; }

        /// <summary>
        /// The GameManager of the loaded scene; null in a scene without one.
        /// </summary>
        public GameManager gameManager
        {
            get
            {
                if (_gameManager == null)
                {
                    _gameManager = FindObjectOfType<GameManager>();
                }
                return _gameManager;
            }
        }

        public static GameApp Create()
        {
            GameObject gameObject = new GameObject("@GameApp");
            return gameObject.AddComponent<GameApp>();
        }

        /// <summary>
        /// The boot, in the order each step needs the ones before it: the log levels and the
        /// system ids first; the data sheets before the data assets, whose load steps read them;
        /// the settings once the strings exist (the language picks the text); the entry-point
        /// prefs and the cursor; and last the save file, whose profiles rebuild themselves from
        /// the data.
        /// </summary>
        protected override void OnApplicationStart()
        {
            Log.LoadLevel();
            Log.Info("[GameApp] 게임을 시작합니다.");

            SID.Clear();

            JsonDataManager.Load();
            ScriptableDataManager.Load();

            Singleton<GameSetting>.Instance.Setup();
            GamePrefs.ClearOnEntryPoint();
            // The cursor starts in its normal state: the popups' cancel and the item slots act
            // only on a normal cursor, and the cursor image is named after the state.
            Singleton<CursorManager>.Instance.SetCursor(CursorStates.Normal);

            data = GameData.Load();
        }

        /// <summary>
        /// Runs once the first scene has woken: the popups most scenes open are requested ahead.
        /// </summary>
        protected override void OnApplicationStarted()
        {
            ResourcesManager.LoadAsyncPopups();
        }

        public static VProfile GetSelectedProfile()
        {
            GameApp app = Instance;
            if (app == null || app.data == null)
            {
                return null;
            }

            return app.data.GetSelectedProfile();
        }

        public static VCharacter GetSelectedCharacter()
        {
            VProfile profile = GetSelectedProfile();
            if (profile == null)
            {
                return null;
            }

            return profile.GetSelectedCharacter();
        }

        /// <summary>
        /// Writes the save file. The selected profile records the time of the save.
        /// </summary>
        public void SaveGameData()
        {
            if (data == null)
            {
                return;
            }

            GetSelectedProfile()?.Statistics.RegisterLastSaveTime();
            data.Save();
        }
    }
}
