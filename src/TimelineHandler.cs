using Cinemachine;
using UnityEngine;
using UnityEngine.Playables;

namespace ObmeRix
{
    /// <summary>
    /// Binds scene objects to a timeline's tracks by track name before it plays.
    /// </summary>
    public class TimelineHandler
    {
        public void BindAnimator(PlayableDirector director, string trackName, Animator animator)
        {
            Bind(director, trackName, animator);
        }

        public void BindCinemachine(PlayableDirector director, string trackName, CinemachineBrain brain)
        {
            Bind(director, trackName, brain);
        }

        /// <summary>
        /// A missing director, asset or track leaves the bindings as they are.
        /// </summary>
        private void Bind(PlayableDirector director, string trackName, Object target)
        {
            if (director == null || director.playableAsset == null || target == null)
            {
                return;
            }

            foreach (PlayableBinding output in director.playableAsset.outputs)
            {
                if (output.streamName == trackName)
                {
                    director.SetGenericBinding(output.sourceObject, target);
                    return;
                }
            }
        }
    }
}
