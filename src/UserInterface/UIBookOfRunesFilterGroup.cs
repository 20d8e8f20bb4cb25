/*
 * Filter group for the rune book; it finds its owning popup among its parents and carries the
 * IsCraftable and IsWearable flags.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
	/// <summary>
	/// UIBookOfRunesFilterGroup
	/// </summary>
	public class UIBookOfRunesFilterGroup : UIFilterGroup
	{
		public UIBookOfRunesPopup Popup;
		public bool IsCraftable;
		public bool IsWearable;

		#region # Init & Finalize

		public override void AutoGetComponents()
		{
			Popup = this.FindFirstParentComponent<UIBookOfRunesPopup>();
		}

		#endregion
	}
}
