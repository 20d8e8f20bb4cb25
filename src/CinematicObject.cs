/*
 * Plays the Animator's Completed state when a TIMELINE_COMPLETED event names the same timeline as
 * TimelineName. The Animator is taken from the same GameObject in AutoGetComponents, and the
 * listener is added and removed along with the object's global-event registration.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class CinematicObject : XBehaviour
	{
		public Animator Animator;
		public TimeLineNames TimelineName;
		public string TimelineNameString;

		public override void AutoGetComponents()
		{
			Animator = base.GetComponent<Animator>();
		}

		public override void AutoSetting()
		{
			if (TimelineName != TimeLineNames.None)
			{
				TimelineNameString = TimelineName.ToString();
			}
		}

		private void OnValidate()
		{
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
			// Completions of other timelines are ignored.
			if (TimelineName == timeline)
			{
				Animator.Play("Completed");
			}
		}
	}
}
