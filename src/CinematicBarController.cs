/*
 * Timeline signal that shows or hides the UI manager's cinematic display, with AutoNaming
 * overridden by an empty body.
 */
using BeldeRen;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix
{
    public class CinematicBarController : TimelineSignal
    {
        public override void AutoNaming()
        {
        }

        public void ShowCinematic()
        {
            UIManager.Instance.ShowCinematic();
        }

        public void HideCinematic()
        {
            UIManager.Instance.HideCinematic();
        }
    }
}
