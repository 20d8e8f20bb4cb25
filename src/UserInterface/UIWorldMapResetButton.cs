/*
 * A reset button on the world map that shows a description tooltip while hovered. Pointer enter
 * spawns the world-map reset description at the button's position plus DetailsOffset, and pointer
 * exit closes it.
 */
using Lean.Pool;
using ObmeRix.Resource;
using UnityEngine;

namespace ObmeRix.UserInterface
{
	public class UIWorldMapResetButton : XButton
	{
		public Vector3 DetailsOffset;

		private UIDetails _details;

		public override void OnPointerEnter()
		{
			base.OnPointerEnter();

			SpawnDetails();
		}

		public override void OnPointerExit()
		{
			base.OnPointerExit();

			DespawnDetails();
		}

		public override void OnPointerDownClickLeft()
		{
			base.OnPointerDownClickLeft();
		}

		private void SpawnDetails()
		{
			// Any earlier tooltip is closed first, so repeated enter events never leave two
			// tooltips spawned.
			DespawnDetails();

			_details = ResourcesManager.SpawnDetails(UIDetailsNames.Description, null);

			if (_details != null) {
				// If the spawned details are not a description, they are kept but not set up or
				// moved.
				UIDescriptionDetails description = _details as UIDescriptionDetails;
				if (description != null) {
					description.Setup(DescriptionNames.WorldMapReset);
					description.anchoredPosition3D = anchoredPosition3D + DetailsOffset;
				}
			}
		}

		private void DespawnDetails()
		{
			if (_details != null) {
				_details.CloseWithFailure();
				_details = null;
			}
		}
	}
}
