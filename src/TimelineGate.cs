/*
 * A gate that travels in two steps. Operating it broadcasts TIMELINE_PLAY for TimelineName. Only
 * when a TIMELINE_COMPLETED event for the same timeline arrives does it advance to the next stage
 * and broadcast MOVE_TO_STAGE.
 */
using BeldeRen;
using UnityEngine;
using ObmeRix.Data;

namespace ObmeRix
{
	public class TimelineGate : MapObject
	{
		public TimeLineNames TimelineName;
		public string TimelineNameString;

		public override void AutoSetting()
		{
			if (TimelineName != TimeLineNames.None)
			{
				TimelineNameString = TimelineName.ToString();
			}
		}

		protected override void OnValidate()
		{
			base.OnValidate();
			TimelineName.ConvertTo(TimelineNameString, false);
		}

		protected override void RegisterGlobalEvent()
		{
			base.RegisterGlobalEvent();
			GlobalEvent<TimeLineNames>.Register(GlobalEventType.TIMELINE_COMPLETED, OnCompletedTimeline);
		}

		protected override void UnregisterGlobalEvent()
		{
			base.UnregisterGlobalEvent();
			GlobalEvent<TimeLineNames>.Unregister(GlobalEventType.TIMELINE_COMPLETED, OnCompletedTimeline);
		}

		private void OnCompletedTimeline(TimeLineNames timeline)
		{
			// Completions of other timelines are ignored, so several gates can listen to the same
			// event.
			if (TimelineName == timeline)
			{
				MoveToStage();
			}
		}

		public override void Operate()
		{
			base.Operate();
			GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, TimelineName);
		}

		private void MoveToStage()
		{
			ProfileInfo.Stage.MoveToNextStage();
			GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
		}
	}
}
