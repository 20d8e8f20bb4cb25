// Stand-in for UnityEngine.Timeline.SignalReceiver (Unity Timeline): the list of signal assets and the UnityEvent
// reaction each one runs. There are no timeline markers here to emit signals; reactions are run through
// GetReaction(asset).Invoke().
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Timeline
{
    public class SignalReceiver : MonoBehaviour
    {
        [SerializeField]
        private List<SignalAsset> m_Signals = new List<SignalAsset>();
        [SerializeField]
        private List<UnityEvent> m_Events = new List<UnityEvent>();

        public void AddReaction(SignalAsset asset, UnityEvent reaction)
        {
            if (asset != null && m_Signals.Contains(asset))
            {
                throw new System.ArgumentException("SignalReceiver already has a reaction for " + asset.name);
            }
            m_Signals.Add(asset);
            m_Events.Add(reaction);
        }

        public UnityEvent GetReaction(SignalAsset key)
        {
            int index = m_Signals.IndexOf(key);
            return index >= 0 ? m_Events[index] : null;
        }
    }
}
