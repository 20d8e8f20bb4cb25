// Stand-in for UnityEngine.Debug and UnityEngine.LogType (Unity engine): log calls print to the console
// (warnings, errors and exceptions with a prefix) and raise Application.logMessageReceived.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4,
    }

    public class Debug
    {
        [ThreadStatic] private static bool s_InHandler;

        public static void Log(object message) => Write(LogType.Log, message, null);
        public static void LogFormat(string format, params object[] args) => Write(LogType.Log, Format(format, args), null);
        public static void LogWarning(object message) => Write(LogType.Warning, message, null);
        public static void LogError(object message) => Write(LogType.Error, message, null);
        public static void LogError(object message, Object context) => Write(LogType.Error, message, context);

        public static void LogException(Exception exception)
        {
            LogException(exception, null);
        }

        public static void LogException(Exception exception, Object context)
        {
            if (exception == null)
            {
                return;
            }
            string condition = exception.GetType().FullName + ": " + exception.Message;
            Emit(LogType.Exception, condition, exception.StackTrace ?? "");
        }

        private static string Format(string format, object[] args)
        {
            // With no arguments the format stays unparsed; Unity always runs string.Format on it.
            return args == null || args.Length == 0 ? format : string.Format(CultureInfo.InvariantCulture, format, args);
        }

        /// <summary>
        /// context is ignored; Unity links the message to that object in the editor.
        /// </summary>
        private static void Write(LogType type, object message, Object context)
        {
            string text = message == null ? "Null" : message.ToString();
            // Log and Warning get an empty stack trace here; by default Unity gives them a script
            // stack trace.
            string stackTrace = type == LogType.Error || type == LogType.Assert ? Environment.StackTrace : "";
            Emit(type, text, stackTrace);
        }

        private static void Emit(LogType type, string condition, string stackTrace)
        {
            switch (type)
            {
                case LogType.Warning:
                    Console.WriteLine("[Warning] " + condition);
                    break;
                case LogType.Error:
                    Console.WriteLine("[Error] " + condition);
                    break;
                case LogType.Assert:
                    Console.WriteLine("[Assert] " + condition);
                    break;
                case LogType.Exception:
                    Console.WriteLine("[Exception] " + condition + Environment.NewLine + stackTrace);
                    break;
                default:
                    Console.WriteLine(condition);
                    break;
            }
            if (s_InHandler)
            {
                return;
            }
            s_InHandler = true;
            try
            {
                Application.RaiseLogMessage(condition, stackTrace, type);
            }
            finally
            {
                s_InHandler = false;
            }
        }
    }
}
