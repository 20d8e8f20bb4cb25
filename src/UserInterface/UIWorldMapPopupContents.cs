/*
 * Base class for world-map popup contents. Subclasses supply Setup, Clear and a per-frame update.
 * It also scrolls the map's scrollbar with the right stick.
 */
using Rewired;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
	public abstract class UIWorldMapPopupContents : XBehaviour
	{
		public int CurrentTargetIndex;
		public int MaxTargetIndex;

		public Scrollbar WorldMapScrollbar;

		public abstract void Setup();
		public abstract void Clear();
		public abstract void LogicUpdate();

		public override void AutoGetComponents()
		{
			WorldMapScrollbar = GetComponentInChildren<Scrollbar>();
		}

		public virtual void InputSetup(int maxIndex)
		{
			MaxTargetIndex = maxIndex;
		}

		public void MoveScrollByPad()
		{
			// Scrolls only with a joystick and only while the popup item button is not held. Speed
			// is stick tilt per second, so full tilt covers the whole 0..1 range in one second;
			// Unity's Scrollbar clamps value to that range.
			if (Singleton<TSInputManager>.Instance.CurrentControllerType == ControllerType.Joystick) {
				if (WorldMapScrollbar == null) {
					return;
				}

				if (Singleton<TSInputManager>.Instance.PopupItemButton.CheckState(ButtonStates.ButtonPressed)) {
					return;
				}

				if (Singleton<TSInputManager>.Instance.RightPadMovement.x > 0f) {
					if (WorldMapScrollbar.value <= 1f) {
						WorldMapScrollbar.value += Time.deltaTime * Mathf.Abs(Singleton<TSInputManager>.Instance.RightPadMovement.x);
					}
				} else if (Singleton<TSInputManager>.Instance.RightPadMovement.x < 0f) {
					if (WorldMapScrollbar.value >= 0f) {
						WorldMapScrollbar.value -= Time.deltaTime * Mathf.Abs(Singleton<TSInputManager>.Instance.RightPadMovement.x);
					}
				}
			}
		}
	}
}
