// Stand-in for Cinemachine.CinemachineImpulseSource (Cinemachine package): generates camera impulses (shakes)
// that virtual cameras with a CinemachineImpulseListener feel as a displacement.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineImpulseSource : MonoBehaviour
    {
        /// <summary>Direction and strength of an impulse made by GenerateImpulse().</summary>
        public Vector3 m_DefaultVelocity = Vector3.down;

        /// <summary>The stand-in's impulses reach every listener at full strength, wherever they are.</summary>
        public void GenerateImpulse()
        {
            CinemachineImpulseManager.AddImpulse(m_DefaultVelocity);
        }
    }
}
