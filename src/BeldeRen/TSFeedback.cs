using System.Collections;
using ObmeRix;
using ObmeRix.Feedbacks;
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

        /// <summary>
        /// Seconds between the play request and the feedback. 0 plays at once.
        /// </summary>
        public float Delay;

        /// <summary>
        /// Whether the delay counts in scaled time (stops while the game is paused) or real time.
        /// </summary>
        public TimescaleModes Timescale = TimescaleModes.Scaled;

        private TSCharacter _owner;
        private bool _isOwnerSet;
        private Coroutine _delayCoroutine;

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

        /// <summary>
        /// Plays now, or after Delay. A new delayed play replaces one still waiting.
        /// </summary>
        public void PlayFeedback(Vector3 position, int index, float feedbacksIntensity = 1.0f)
        {
            if (!Active || !enabled)
            {
                return;
            }

            if (Delay > 0f)
            {
                StopXCoroutine(ref _delayCoroutine);
                _delayCoroutine = StartXCoroutine(ProcessDelayedPlay(position, index, feedbacksIntensity));
                return;
            }

            CustomPlayFeedback(position, index, feedbacksIntensity);
        }

        /// <summary>
        /// Cancels a delayed play that has not started yet, then stops the feedback.
        /// </summary>
        public void StopFeedback(Vector3 position, float feedbacksIntensity = 1.0f)
        {
            CancelDelayedPlay();

            if (!Active)
            {
                return;
            }

            CustomStopFeedback(position, feedbacksIntensity);
        }

        public void CancelDelayedPlay()
        {
            StopXCoroutine(ref _delayCoroutine);
        }

        private IEnumerator ProcessDelayedPlay(Vector3 position, int index, float feedbacksIntensity)
        {
            if (Timescale == TimescaleModes.Unscaled)
            {
                yield return new WaitForSecondsRealtime(Delay);
            }
            else
            {
                yield return new WaitForSeconds(Delay);
            }

            _delayCoroutine = null;
            CustomPlayFeedback(position, index, feedbacksIntensity);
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
