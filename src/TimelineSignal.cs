/*
 * Base for the timeline signal receivers. Requiring SignalReceiver makes Unity add one to any
 * object given a subclass, and the helpers prefix log text with the object's hierarchy name.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.Timeline;

namespace ObmeRix
{
    [RequireComponent(typeof(SignalReceiver))]
    public class TimelineSignal : XBehaviour
    {
        protected void LogInfo(string format, params object[] args)
        {
            // The hierarchy name is joined to the format string with a comma before args are
            // applied, which tells apart objects logging the same message.
            Log.Info(LogTags.Timeline, StringGetter.ConcatStringWithComma(this.GetHierarchyName(), format), args);
        }

        protected void LogWarning(string format, params object[] args)
        {
            Log.Warning(LogTags.Timeline, StringGetter.ConcatStringWithComma(this.GetHierarchyName(), format), args);
        }

        /// <summary>
        /// Unlike the other two helpers, this passes no Timeline tag.
        /// </summary>
        protected void LogError(string format, params object[] args)
        {
            Log.Error(StringGetter.ConcatStringWithComma(this.GetHierarchyName(), format), args);
        }
    }
}
