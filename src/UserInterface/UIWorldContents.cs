/*
 * World-map popup content that passes setup and deselection to the way-point button group, and
 * maps an area name to the pad selection index of its area point.
 */
using ObmeRix.Data;
using ObmeRix.Stage;
using BeldeRen;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	public class UIWorldContents : UIWorldMapPopupContents
	{
		public UIWorldMapPopup WorldMapPopup;
		public UIWorldMapButtonGroup WayPointButtonGroup;

		public StageNames MouseOverAreaName {
			get;
			set;
		}

		public override void AutoGetComponents()
		{
			WorldMapPopup = GetComponentInParent<UIWorldMapPopup>();
			WayPointButtonGroup = this.FindComponent<UIWorldMapButtonGroup>("Rect/Scroll View/Viewport/Content/Background/#Area Points");
		}

		public override void Clear()
		{
			for (int i = 0; i < WayPointButtonGroup.AreaPoints.Length; i++) {
				WayPointButtonGroup.AreaPoints[i].Deselect();
			}
		}

		public override void LogicUpdate()
		{
		}

		public override void Setup()
		{
			WayPointButtonGroup.Setup();
		}

		/// <summary>
		/// Returns the SelectIndex of the first area point whose AreaName matches. If none matches
		/// it returns 0, so pad selection falls back to index 0.
		/// </summary>
		public int GetPadIndex(AreaNames areaName)
		{
			for (int i = 0; i < WayPointButtonGroup.AreaPoints.Length; i++) {
				if (WayPointButtonGroup.AreaPoints[i].AreaName == areaName) {
					return WayPointButtonGroup.AreaPoints[i].SelectIndex;
				}
			}
			return 0;
		}
	}
}
