/*
 * Editor-configured trigger that broadcasts the chosen timeline name on the TIMELINE_PLAY global
 * event, which TimelineGroup listens for.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class TimelineEventSender : XBehaviour
    {
        public TimeLineNames TimelineName;
        public string NameString;

        private void OnValidate()
        {
            TSEnumEx.ConvertTo(ref TimelineName, NameString, false);
        }

        public override void AutoSetting()
        {
            // None is skipped so that it does not overwrite a name string that is already stored.
            if (TimelineName != TimeLineNames.None)
            {
                NameString = TimelineName.ToString();
            }
        }

        public void Send()
        {
            GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, TimelineName);
        }
    }
}
