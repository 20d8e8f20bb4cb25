/*
 * Holds four sets of slot anchor points, each filled from the direct children of a child object
 * named Points3 through Points6, and maps a grade to one of these sets.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIBlacksmithUpgradeSlotPoints : BeldeRen.XBehaviour
	{
		public RectTransform[] Points3;

		public RectTransform[] Points4;

		public RectTransform[] Points5;

		public RectTransform[] Points6;

		public override void AutoGetComponents()
		{
			Points3 = this.FindComponent<RectTransform>("Points3").GetComponentsInOnlyChildren<RectTransform>();
			Points4 = this.FindComponent<RectTransform>("Points4").GetComponentsInOnlyChildren<RectTransform>();
			Points5 = this.FindComponent<RectTransform>("Points5").GetComponentsInOnlyChildren<RectTransform>();
			Points6 = this.FindComponent<RectTransform>("Points6").GetComponentsInOnlyChildren<RectTransform>();
		}

		public RectTransform[] GetSlotPoints(GradeNames gradeName)
		{
			// Normal, Special and Expert share the three-point layout and Legendary uses the
			// six-point one. Any other grade gets null, which the slot group treats as no slots.
			switch (gradeName)
			{
			case GradeNames.Normal:
			case GradeNames.Special:
			case GradeNames.Expert:
				return Points3;
			case GradeNames.Legendary:
				return Points6;
			default:
				return null;
			}
		}
	}
}
