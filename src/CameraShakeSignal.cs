/*
 * Timeline signal that fires one of the impulse sources under its object, picked by index.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class CameraShakeSignal : TimelineSignal
    {
        private TSCinemachineImpulseSource[] _sources;

        /// <summary>
        /// Gathers the sources once, in hierarchy order and from active objects only, so indices
        /// follow that order.
        /// </summary>
        private void Awake()
        {
            _sources = GetComponentsInChildren<TSCinemachineImpulseSource>();
        }

        /// <summary>
        /// The index must be non-negative, and an index at or past the source count is ignored.
        /// </summary>
        public void CallCameraShake(int index)
        {
            if (_sources != null && _sources.Length > index)
            {
                _sources[index].Shake();
            }
        }
    }
}
