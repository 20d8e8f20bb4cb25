// Stand-in for UnityEngine.Playables.PlayableAsset (Unity engine): an asset a PlayableDirector plays, with its
// duration and outputs.
using System.Collections.Generic;

namespace UnityEngine.Playables
{
    public abstract class PlayableAsset : ScriptableObject
    {
        public virtual double duration
        {
            get { return double.PositiveInfinity; }
        }

        public virtual IEnumerable<PlayableBinding> outputs
        {
            get { return new PlayableBinding[0]; }
        }
    }
}
