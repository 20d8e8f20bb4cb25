using BeldeRen;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    /// <summary>
    /// Plays and stops, as one group, the TSFeedback components on its object (a "#Feedbacks/..."
    /// child of a character, projectile or object). The list is filled by AutoGetComponents, or
    /// from the components on the object at the first use when it was left empty.
    /// </summary>
    public class TSFeedbacks : XBehaviour
    {
        public TSFeedback[] Feedbacks;

        public override void AutoGetComponents()
        {
            Feedbacks = GetComponents<TSFeedback>();
        }

        /// <summary>
        /// Gives every feedback its owner, which knockback and drop feedbacks read.
        /// </summary>
        public void Initialization(TSCharacter owner)
        {
            TSFeedback[] feedbacks = GetFeedbacks();
            for (int i = 0; i < feedbacks.Length; i++)
            {
                if (feedbacks[i] != null)
                {
                    feedbacks[i].Initialization(owner);
                }
            }
        }

        /// <summary>
        /// Plays at this object's position.
        /// </summary>
        public void PlayFeedbacks()
        {
            PlayFeedbacks(position);
        }

        /// <summary>
        /// Plays every feedback in list order, or from the last to the first with forceRevert.
        /// index is passed to each feedback, which uses it to pick one of its variants.
        /// Nothing plays while this object is inactive.
        /// </summary>
        public void PlayFeedbacks(Vector3 position, int index = 0, float feedbacksIntensity = 1.0f, bool forceRevert = false)
        {
            if (!isActiveAndEnabled)
            {
                return;
            }

            TSFeedback[] feedbacks = GetFeedbacks();
            if (forceRevert)
            {
                for (int i = feedbacks.Length - 1; i >= 0; i--)
                {
                    PlayFeedback(feedbacks[i], position, index, feedbacksIntensity);
                }
            }
            else
            {
                for (int i = 0; i < feedbacks.Length; i++)
                {
                    PlayFeedback(feedbacks[i], position, index, feedbacksIntensity);
                }
            }
        }

        public void StopFeedbacks()
        {
            StopFeedbacks(position);
        }

        /// <summary>
        /// With stopAllFeedbacks every feedback is stopped (a loop sound ends, a flicker is
        /// cleared); without it nothing is stopped.
        /// </summary>
        public void StopFeedbacks(Vector3 position, float feedbacksIntensity = 1.0f, bool stopAllFeedbacks = true)
        {
            TSFeedback[] feedbacks = GetFeedbacks();
            for (int i = 0; i < feedbacks.Length; i++)
            {
                if (feedbacks[i] == null)
                {
                    continue;
                }

                if (stopAllFeedbacks)
                {
                    feedbacks[i].StopFeedback(position, feedbacksIntensity);
                }
            }
        }

        private void PlayFeedback(TSFeedback feedback, Vector3 position, int index, float feedbacksIntensity)
        {
            if (feedback != null)
            {
                feedback.PlayFeedback(position, index, feedbacksIntensity);
            }
        }

        private TSFeedback[] GetFeedbacks()
        {
            if (Feedbacks == null || Feedbacks.Length == 0)
            {
                Feedbacks = GetComponents<TSFeedback>();
            }

            return Feedbacks;
        }
    }
}
