/*
 * Base component for developer windows drawn with Unity's immediate-mode GUI. Switch toggles
 * IsShow and calls OnSwitchOn or OnSwitchOff only on a real change. Switching on reinitializes
 * when the game language differs from the last one stored, then recomputes the window rectangle.
 * While shown, OnGUI draws a window whose id is the Name's int value and whose contents come from
 * the overridable ShowWindow.
 */
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using UnityEngine;

namespace ObmeRix.Develop
{
    public class TSDeveloperGUI : XBehaviour
    {
        public TSGUIData Data { get; } = new TSGUIData();

        public bool IsShow { get; protected set; }

        public DevelopGUINames Name { get; protected set; }

        /// <summary>
        /// Used as the GUILayout window id, so windows shown at the same time need different Names.
        /// </summary>
        public int TID
        {
            get { return Name.ToInt(); }
        }

        protected VProfile ProfileInfo
        {
            get { return GameApp.GetSelectedProfile(); }
        }

        protected VCharacter CharacterInfo
        {
            get { return GameApp.GetSelectedCharacter(); }
        }

        protected LanguageNames Language { get; set; }

        protected int TreasureClass
        {
            get
            {
                // Falls back to treasure class 1 when no area asset matches the current area.
                var areaAsset = ScriptableDataManager.FindArea(ProfileInfo.Stage.CurrentAreaName);
                if (areaAsset != null)
                {
                    return areaAsset.Data.TreasureClass;
                }

                return 1;
            }
        }

        protected Vector2 _scrollPosition;      // 스크롤 위치
        protected float _scrollbarValue;        // 스크롤바 값

        protected Rect _windowRect;
        protected Vector2 _windowRectPosisition = new Vector2(50, 50);   // 적당한 초기화

        //=====================================================

        /// <summary>
        /// While shown, draws the window at _windowRect with ShowWindow as its contents.
        /// </summary>
        private void OnGUI()
        {
            if (IsShow)
            {
                // Storing the returned rectangle carries the window's layout result into the next
                // frame.
                _windowRect = GUILayout.Window(TID, _windowRect, ShowWindow, string.Empty);
            }
        }

        protected void Awake()
        {
            SetActive(false);
        }

        protected virtual void Refresh()
        {
            // Passes half the screen width and three quarters of its height to Data. The rectangle
            // then takes Data's window size, and its position resets to _windowRectPosisition,
            // (50, 50) unless changed, on every Refresh.
            Data.RefreshSize(Screen.width * 0.5f, Screen.height * 0.75f);

            _windowRect = new Rect()
            {
                x = _windowRectPosisition.x,
                y = _windowRectPosisition.y,
                width = Data.WindowWidth,
                height = Data.WindowHeight
            };
        }

        public void Switch(bool value)
        {
            if (IsShow != value)
            {
                IsShow = value;

                if (value)
                {
                    OnSwitchOn();
                }
                else
                {
                    OnSwitchOff();
                }
            }
        }

        protected virtual void OnSwitchOn()
        {
            // Initialize runs only when the game language differs from the stored one, which
            // starts at the enum's default value. Refresh runs on every show.
            if (Language != Singleton<GameSetting>.Instance.Language.Name)
            {
                Language = Singleton<GameSetting>.Instance.Language.Name;
                Initialize();
            }

            Refresh();
        }

        protected virtual void OnSwitchOff()
        {
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void ShowWindow(int windowID)
        {
        }
    }
}
