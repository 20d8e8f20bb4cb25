/*
 * Turns the outline on or off on each listed sprite renderer when played, with ActivateOnPlay
 * choosing which.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    public class TSOutlineRendererFeedback : TSFeedback
    {
        public SpriteRenderer[] Renderers;
        public bool ActivateOnPlay = false;

        /// <summary>
        /// Logs the object's hierarchy path and the current setting each time the inspector values
        /// are validated.
        /// </summary>
        private void OnValidate()
        {
            Log.Info("{0}`s active on play is {1}", this.GetHierarchyPath(), ActivateOnPlay.ToBoolString());
        }

        protected override void CustomPlayFeedback(Vector3 position, int index, float feedbacksIntensity = 1)
        {
            if (Renderers != null)
            {
                for (int i = 0; i < Renderers.Length; i++)
                {
                    Renderers[i].SetOutline(ActivateOnPlay);
                }
            }
        }
    }
}
