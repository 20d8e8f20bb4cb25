using ObmeRix;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Base of one feedback (sound, shake, flicker, drop ...). A TSFeedbacks on the same object
    /// plays every TSFeedback beside it; a subclass does its work in CustomPlayFeedback and
    /// undoes it in CustomStopFeedback.
    /// </summary>
    public abstract class TSFeedback : XBehaviour
    {
        /// <summary>
        /// An inactive feedback is skipped by play and stop.
        /// </summary>
        public bool Active = true;

        /// <summary>
        /// Subclasses that read it play at this object's position instead of the position passed
        /// to PlayFeedbacks.
        /// </summary>
        public bool UsingFeedbackPosition;

        private TSCharacter _owner;
        private bool _isOwnerSet;

        /// <summary>
        /// The character given to Initialization. Before that, the nearest parent character (null
        /// when the feedback sits on no character).
        /// </summary>
        public TSCharacter Owner
        {
            get
            {
                if (!_isOwnerSet && _owner == null)
                {
                    _owner = this.FindFirstParentComponent<TSCharacter>();
                }

                return _owner;
            }
        }

        public virtual void Initialization(TSCharacter owner)
        {
            _owner = owner;
            _isOwnerSet = true;
        }

        public void PlayFeedback(Vector3 position, int index, float feedbacksIntensity = 1.0f)
        {
            if (!Active || !enabled)
            {
                return;
            }

            CustomPlayFeedback(position, index, feedbacksIntensity);
        }

        public void StopFeedback(Vector3 position, float feedbacksIntensity = 1.0f)
        {
            if (!Active)
            {
                return;
            }

            CustomStopFeedback(position, feedbacksIntensity);
        }

        /// <summary>
        /// index picks among the subclass's variants (sound, asset ...).
        /// </summary>
        protected abstract void CustomPlayFeedback(Vector3 position, int index, float feedbacksIntensity = 1.0f);

        protected virtual void CustomStopFeedback(Vector3 position, float feedbacksIntensity = 1.0f)
        {
        }
    }
}
