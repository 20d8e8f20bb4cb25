using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// Which LogTags are switched on. A tagged BeldeRen.Log call prints only when Find(tag) is
    /// true. LoadString makes log lines show localized names in place of enum names.
    /// </summary>
    [CreateAssetMenu(fileName = "LogSetting", menuName = "ObmeRix/Scriptable/LogSetting")]
    public class LogSettingAsset : ScriptableObject
    {
        public bool LoadString;

        public List<LogTags> Tags = new List<LogTags>();

        public bool Find(LogTags tag)
        {
            return Tags.Contains(tag);
        }

        /// <summary>
        /// A tag already on stays listed once.
        /// </summary>
        public void SwitchOn(LogTags tag)
        {
            if (!Tags.Contains(tag))
            {
                Tags.Add(tag);
            }
        }

        public void SwitchOff(LogTags tag)
        {
            Tags.Remove(tag);
        }

        /// <summary>
        /// Lists every tag in enum order.
        /// </summary>
        public void ExternSwitchOnAll()
        {
            Tags.Clear();
            foreach (LogTags tag in Enum.GetValues(typeof(LogTags)))
            {
                Tags.Add(tag);
            }
        }

        public void ExternSwitchOffAll()
        {
            Tags.Clear();
        }
    }
}
