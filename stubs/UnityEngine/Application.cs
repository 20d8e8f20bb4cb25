// Stand-in for UnityEngine.Application (Unity engine): the running program.
// Quit sets Engine.QuitRequested and, at the end of the current frame (at once outside a frame), sends
// OnApplicationQuit to live behaviours, raises quitting and saves PlayerPrefs. persistentDataPath is the
// program's folder; version is the entry assembly's version.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static bool s_QuitSent;

        public static event LogCallback logMessageReceived;
        public static event Action quitting;

        public static bool isPlaying => true;

        public static string persistentDataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');

        public static string version
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                Version v = entry?.GetName().Version;
                return v == null ? "1.0" : v.Major + "." + v.Minor + "." + v.Build;
            }
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
            if (!Engine.InFrame)
            {
                ProcessQuit();
            }
        }

        internal static void ProcessQuit()
        {
            if (!Engine.QuitRequested || s_QuitSent)
            {
                return;
            }
            s_QuitSent = true;
            World.SendToLive(m => m.OnApplicationQuit);
            Engine.Raise(quitting);
            PlayerPrefs.Save();
        }

        internal static void RaiseLogMessage(string condition, string stackTrace, LogType type)
        {
            LogCallback handlers = logMessageReceived;
            if (handlers == null)
            {
                return;
            }
            foreach (LogCallback handler in handlers.GetInvocationList())
            {
                try
                {
                    handler(condition, stackTrace, type);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[Exception] " + e);
                }
            }
        }

        internal static void ResetState()
        {
            s_QuitSent = false;
        }
    }
}
