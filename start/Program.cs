using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

using ObmeRix;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Start
{
    /// <summary>
    /// The program's start: what Unity does before the game's own code runs. It registers a
    /// builder for every scene the game loads (each builder makes the scene's root object with
    /// the game's scene component, and a GameManager where the scene needs one), boots the app,
    /// loads the first scene and runs frames until the game quits.
    ///
    /// Input: every line of standard input is one press. A KeyCode name (for example "F1") is
    /// pressed on the stand-in keyboard; any other line is a Rewired action name (for example
    /// "UISubmit") pressed on player 0. A line is taken <see cref="LINE_INTERVAL_FRAMES"/> frames
    /// (1.5 s of game time) after the start or after the previous line at the earliest, so piped
    /// input reaches the game at a pace it can react to (the early-access notice ignores input
    /// for its first second). When the input ends, the game runs <see cref="FRAMES_AFTER_INPUT"/>
    /// more frames and then quits (Application.Quit), which ends the program.
    ///
    /// Usage: dotnet run --project start [-- --scene NAME]
    /// </summary>
    public static class Program
    {
        private const string FIRST_SCENE = "GameEarlyAccess";
        private const float FRAME_TIME = 1f / 60f;
        private const int LINE_INTERVAL_FRAMES = 90;
        private const int FRAMES_AFTER_INPUT = 600;

        private static readonly ConcurrentQueue<string> _lines = new ConcurrentQueue<string>();
        private static volatile bool _inputEnded;

        public static int Main(string[] args)
        {
            string firstScene = FIRST_SCENE;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--scene" && i + 1 < args.Length)
                {
                    firstScene = args[++i];
                }
                else
                {
                    Console.Error.WriteLine("Unknown argument: " + args[i]);
                    Console.Error.WriteLine("Usage: Start [--scene NAME]");
                    return 2;
                }
            }

            RegisterScenes();
            SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("[Start] scene " + scene.name);

            GameApp.Create();
            SceneManager.LoadScene(firstScene);

            StartInputReader();
            Run();
            return 0;
        }

        #region Scenes

        /// <summary>
        /// Also called by the tests, which load the game's scenes as the start does.
        /// </summary>
        public static void RegisterScenes()
        {
            Engine.RegisterScene("GameEarlyAccess", () =>
            {
                CreateGameManager();
                CreateSceneRoot<GameEarlyAccessScene>("GameEarlyAccess");
            });
            Engine.RegisterScene("GameTitle", () =>
            {
                CreateGameManager();
                CreateSceneRoot<GameTitleScene>("GameTitle");
            });
            Engine.RegisterScene("GamePrologue", () =>
            {
                CreateSceneRoot<GamePrologueScene>("GamePrologue");
            });
            Engine.RegisterScene("GameMain", () =>
            {
                CreateGameManager();
                CreateSceneRoot<GameMainScene>("GameMain");
            });
            Engine.RegisterScene("DevGameMain", () =>
            {
                CreateGameManager();
                CreateSceneRoot<DevGameMainScene>("DevGameMain");
            });
            Engine.RegisterScene("GameLobby", () =>
            {
                CreateGameManager();
                CreateSceneRoot<GameLobbyScene>("GameLobby");
            });
            Engine.RegisterScene("GameLoading", () =>
            {
                CreateSceneRoot<GameSceneLoader>("GameLoading");
            });
        }

        /// <summary>
        /// The GameManager is made before the scene root, so its Update (which reads the input)
        /// runs before the scene's own Update in every frame.
        /// </summary>
        private static void CreateGameManager()
        {
            new GameObject("GameManager").AddComponent<GameManager>();
        }

        private static void CreateSceneRoot<T>(string name) where T : Component
        {
            new GameObject(name).AddComponent<T>();
        }

        #endregion

        #region Frames

        /// <summary>
        /// With a terminal on standard input the frames keep real time; with piped input they run
        /// as fast as they can.
        /// </summary>
        private static void Run()
        {
            bool realTime = !Console.IsInputRedirected;
            Stopwatch stopwatch = Stopwatch.StartNew();
            long frame = 0;
            int framesSinceLine = 0;
            int framesAfterInput = 0;

            while (!Engine.QuitRequested)
            {
                if (framesSinceLine >= LINE_INTERVAL_FRAMES && _lines.TryDequeue(out string line))
                {
                    Press(line);
                    framesSinceLine = 0;
                }

                if (_inputEnded && _lines.IsEmpty)
                {
                    if (framesAfterInput >= FRAMES_AFTER_INPUT)
                    {
                        // The game quits as a player's would: quit messages, then prefs saved.
                        Application.Quit();
                        break;
                    }
                    framesAfterInput++;
                }

                Engine.Frame(FRAME_TIME);
                frame++;
                framesSinceLine++;

                if (realTime)
                {
                    int wait = (int)(frame * FRAME_TIME * 1000f - stopwatch.ElapsedMilliseconds);
                    if (wait > 0)
                    {
                        Thread.Sleep(wait);
                    }
                }
            }
        }

        #endregion

        #region Input

        private static void StartInputReader()
        {
            Thread reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length > 0)
                    {
                        _lines.Enqueue(line);
                    }
                }
                _inputEnded = true;
            });
            reader.IsBackground = true;
            reader.Name = "stdin";
            reader.Start();
        }

        private static void Press(string line)
        {
            if (Enum.IsDefined(typeof(KeyCode), line))
            {
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), line));
                Console.WriteLine("[Start] key " + line);
                return;
            }

            ReInput.players.GetPlayer(0).PressButton(line);
            Console.WriteLine("[Start] action " + line);
        }

        #endregion
    }
}
