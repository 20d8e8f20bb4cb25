using System;
using System.IO;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Writes log lines to the console through UnityEngine.Debug and, for FileLog, appends them to
    /// "&lt;name&gt;.log" beside the program. Each line is "[label] content".
    /// </summary>
    public class LogSystem
    {
        private readonly string _name;
        private readonly bool _useFileLog;

        public LogSystem(string name, bool useFileLog)
        {
            _name = name;
            _useFileLog = useFileLog;
        }

        /// <summary>
        /// Path of the file FileLog appends to.
        /// </summary>
        public string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, _name + ".log"); }
        }

        /// <summary>
        /// Error and Warning labels go out as errors and warnings, everything else as a plain log.
        /// A color wraps the text in a rich-text color tag.
        /// </summary>
        public void Log(string label, string content, Color? color)
        {
            string message = string.Format("[{0}] {1}", label, content);
            if (color.HasValue)
            {
                message = message.ToColorString(color.Value);
            }

            switch (label)
            {
                case "Error":
                    Debug.LogError(message);
                    break;
                case "Warning":
                    Debug.LogWarning(message);
                    break;
                default:
                    Debug.Log(message);
                    break;
            }
        }

        /// <summary>
        /// Appends one time-stamped line. A file that cannot be written is skipped so logging never
        /// throws.
        /// </summary>
        public void FileLog(string label, string content)
        {
            if (!_useFileLog)
            {
                return;
            }

            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}", DateTime.Now, label, content, Environment.NewLine);
            try
            {
                File.AppendAllText(FilePath, line);
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
