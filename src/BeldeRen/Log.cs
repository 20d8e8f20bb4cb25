/*
 * A static logging front end. Each call checks a per-level boolean switch, and tagged overloads
 * also check ScriptableDataManager.FindLog(tag), before forwarding to a LogSystem created lazily
 * on first use. Warnings and errors are also sent to FileLog. The switches are stored in
 * GamePrefs: LoadLevel reads them, and the Set and Switch methods write them. Until LoadLevel
 * runs, every level is on.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text;
using UnityEngine;
using ObmeRix.Data;

namespace BeldeRen
{
    public class Log
    {
        /// <summary>
        /// These switches are read on every log call and start true. Assigning them directly lasts
        /// only for this run, while the Set and Switch methods also persist the value.
        /// </summary>
        public static bool LevelProgress = true;
        public static bool LevelInfo = true;
        public static bool LevelWarning = true;
        public static bool LevelError = true;
        /// <summary>
        /// The numeric values are not compared anywhere here; the enum only selects a color in
        /// GetColor.
        /// </summary>
        public enum Level
        {
            Off = 0x00,
            Error = 0x01,
            Warning = 0x02,
            Info = 0x03,
            Progress = 0x04,
        }

        private static LogSystem logSystem = null;
        /// <summary>
        /// Constructed on the first access with the name Client and a true flag, so nothing is
        /// created until something is logged.
        /// </summary>
        private static LogSystem LogSystem
        {
            get
            {
                if (logSystem == null)
                {
                    logSystem = new LogSystem("Client", true);
                }
                return logSystem;
            }
        }

        /// <summary>
        /// Info and Off return null, so Info lines carry no color.
        /// </summary>
        private static Color? GetColor(Level logLevel)
        {
            switch (logLevel)
            {
                case Level.Progress:
                    return Color.green;
                case Level.Warning:
                    return Color.yellow;
                case Level.Error:
                    return Color.red;
                default:
                    return null;
            }
        }

        public static void Progress(string content)
        {
            if (LevelProgress)
            {
                LogSystem.Log("Progress", content, GetColor(Level.Progress));
            }
        }

        /// <summary>
        /// This overload always runs string.Format, so a literal brace in format throws
        /// FormatException. A call with only a string binds to the single-string overload, which
        /// passes the text through unformatted.
        /// </summary>
        public static void Progress(string format, params object[] args)
        {
            if (LevelProgress)
            {
                LogSystem.Log("Progress", string.Format(format, args), GetColor(Level.Progress));
            }
        }

        /// <summary>
        /// Tagged overloads check FindLog(tag) before the level switch, so both must pass; the tag
        /// name replaces the Progress label.
        /// </summary>
        public static void Progress(ObmeRix.LogTags tag, string format, params object[] args)
        {
            if (!ScriptableDataManager.FindLog(tag))
            {
                return;
            }

            if (LevelProgress)
            {
                LogSystem.Log(tag.ToString(), string.Format(format, args), GetColor(Level.Progress));
            }
        }

        public static void Info(string content)
        {
            if (LevelInfo)
            {
                LogSystem.Log("Info", content, GetColor(Level.Info));
            }
        }

        public static void Info(string format, params object[] args)
        {
            if (LevelInfo)
            {
                LogSystem.Log("Info", string.Format(format, args), GetColor(Level.Info));
            }
        }

        public static void Info(ObmeRix.LogTags tag, string format, params object[] args)
        {
            if (!ScriptableDataManager.FindLog(tag))
            {
                return;
            }

            if (LevelInfo)
            {
                // Passes null directly, the same value GetColor returns for Info.
                LogSystem.Log(tag.ToString(), string.Format(format, args), null);
            }
        }

        public static void Warning(string content)
        {
            if (LevelWarning)
            {
                // Warnings and errors go both to the LogSystem output and to FileLog with the same
                // text.
                LogSystem.Log("Warning", content, GetColor(Level.Warning));
                LogSystem.FileLog("Warning", content);
            }
        }

        public static void Warning(string format, params object[] args)
        {
            if (LevelWarning)
            {
                string content = string.Format(format, args);
                LogSystem.Log("Warning", content, GetColor(Level.Warning));
                LogSystem.FileLog("Warning", content);
            }
        }

        /// <summary>
        /// Unlike tagged Progress and Info, this labels the entry Warning rather than with the tag
        /// name. It also writes the entry to the file log.
        /// </summary>
        public static void Warning(ObmeRix.LogTags tag, string format, params object[] args)
        {
            if (!ScriptableDataManager.FindLog(tag))
            {
                return;
            }

            if (LevelWarning)
            {
                string content = string.Format(format, args);
                LogSystem.Log("Warning", content, GetColor(Level.Warning));
                LogSystem.FileLog("Warning", content);
            }
        }

        public static void Error(string content)
        {
            if (LevelError)
            {
                LogSystem.Log("Error", content, GetColor(Level.Error));
                LogSystem.FileLog("Error", content);
            }
        }

        public static void Error(string format, params object[] args)
        {
            if (LevelError)
            {
                string content = string.Format(format, args);
                LogSystem.Log("Error", content, GetColor(Level.Error));
                LogSystem.FileLog("Error", content);
            }
        }

        /// <summary>
        /// Frame 0 is MethodName itself and frame 1 its caller, so index counts callers upward, and
        /// the loop walks from the outermost requested frame down to 1. With index 2 the text is
        /// CallerOfCaller::M, a newline, then Caller::M. Frames past the stack top are null and
        /// skipped, and an index below 1 logs an empty string. Output goes through Progress, so
        /// LevelProgress must be on.
        /// </summary>
        public static void MethodName(int index = 1)
        {
            StackTrace st = new StackTrace();
            var sb = new StringBuilder();
            for (int i = index; i >= 1; i--)
            {
                var frame = st.GetFrame(i);
                if (frame != null)
                {
                    MethodBase method = frame.GetMethod();
                    sb.Append(method.ReflectedType.Name);
                    sb.Append("::");
                    sb.Append(method.Name);

                    if (i != 1)
                    {
                        sb.AppendLine();
                    }
                }
            }

            Progress(sb.ToString());
        }

        /// <summary>
        /// When a pref is missing, the level falls back to IsUnityEditor, which is always false:
        /// Progress, Info and Warning default off, while Error defaults on. Progress is stored
        /// under LOG_LEVEL_PROCESS.
        /// </summary>
        public static void LoadLevel()
        {
            if (GamePrefs.HasKey(GamePrefTypes.LOG_LEVEL_PROCESS))
                LevelProgress = GamePrefs.GetBool(GamePrefTypes.LOG_LEVEL_PROCESS);
            else
                LevelProgress = IsUnityEditor;

            if (GamePrefs.HasKey(GamePrefTypes.LOG_LEVEL_INFO))
                LevelInfo = GamePrefs.GetBool(GamePrefTypes.LOG_LEVEL_INFO);
            else
                LevelInfo = IsUnityEditor;

            if (GamePrefs.HasKey(GamePrefTypes.LOG_LEVEL_WARNING))
                LevelWarning = GamePrefs.GetBool(GamePrefTypes.LOG_LEVEL_WARNING);
            else
                LevelWarning = IsUnityEditor;

            if (GamePrefs.HasKey(GamePrefTypes.LOG_LEVEL_ERROR))
                LevelError = GamePrefs.GetBool(GamePrefTypes.LOG_LEVEL_ERROR);
            else
                LevelError = true;

            // These report lines go through Info, so they appear only when the Info level was just
            // loaded as on.
            Info("Load Log Level (Progress) : " + LevelProgress.ToBoolString());
            Info("Load Log Level (Info) : " + LevelInfo.ToBoolString());
            Info("Load Log Level (Warning) : " + LevelWarning.ToBoolString());
            Info("Load Log Level (Error) : " + LevelError.ToBoolString());
        }

        /// <summary>
        /// Updates the in-memory switches first, then writes each one to GamePrefs.
        /// </summary>
        public static void SetLogLevelOff()
        {
            LevelError = false;
            LevelWarning = false;
            LevelInfo = false;
            LevelProgress = false;

            SetLogLevel(GamePrefTypes.LOG_LEVEL_ERROR, LevelError);
            SetLogLevel(GamePrefTypes.LOG_LEVEL_WARNING, LevelWarning);
            SetLogLevel(GamePrefTypes.LOG_LEVEL_INFO, LevelInfo);
            SetLogLevel(GamePrefTypes.LOG_LEVEL_PROCESS, LevelProgress);
        }

        public static void SetLogLevelAll()
        {
            LevelError = true;
            LevelWarning = true;
            LevelInfo = true;
            LevelProgress = true;

            SetLogLevel(GamePrefTypes.LOG_LEVEL_ERROR, LevelError);
            SetLogLevel(GamePrefTypes.LOG_LEVEL_WARNING, LevelWarning);
            SetLogLevel(GamePrefTypes.LOG_LEVEL_INFO, LevelInfo);
            SetLogLevel(GamePrefTypes.LOG_LEVEL_PROCESS, LevelProgress);
        }

        /// <summary>
        /// Toggles and persists in one step; calling it twice restores the previous value both in
        /// memory and in prefs.
        /// </summary>
        public static void SwitchLogLevelError()
        {
            LevelError = !LevelError;
            SetLogLevel(GamePrefTypes.LOG_LEVEL_ERROR, LevelError);
        }

        public static void SwitchLogLevelWarning()
        {
            LevelWarning = !LevelWarning;
            SetLogLevel(GamePrefTypes.LOG_LEVEL_WARNING, LevelWarning);
        }

        public static void SwitchLogLevelInfo()
        {
            LevelInfo = !LevelInfo;
            SetLogLevel(GamePrefTypes.LOG_LEVEL_INFO, LevelInfo);
        }

        public static void SwitchLogLevelProgress()
        {
            LevelProgress = !LevelProgress;
            SetLogLevel(GamePrefTypes.LOG_LEVEL_PROCESS, LevelProgress);
        }

        public static void SetLogLevelError(bool value)
        {
            LevelError = value;
            SetLogLevel(GamePrefTypes.LOG_LEVEL_ERROR, value);
        }

        public static void SetLogLevelWarning(bool value)
        {
            LevelWarning = value;
            SetLogLevel(GamePrefTypes.LOG_LEVEL_WARNING, value);
        }

        public static void SetLogLevelInfo(bool value)
        {
            LevelInfo = value;
            SetLogLevel(GamePrefTypes.LOG_LEVEL_INFO, value);
        }

        public static void SetLogLevelProgress(bool value)
        {
            LevelProgress = value;
            SetLogLevel(GamePrefTypes.LOG_LEVEL_PROCESS, value);
        }

        /// <summary>
        /// Single write path to GamePrefs for every setter; LoadLevel reads the same keys back.
        /// </summary>
        private static void SetLogLevel(GamePrefTypes type, bool value)
        {
            GamePrefs.SetBool(type, value);
        }

        /// <summary>
        /// Hard-coded false; only the defaults in LoadLevel depend on it.
        /// </summary>
        private static bool IsUnityEditor
        {
            get { return false; }
        }
    }
}
