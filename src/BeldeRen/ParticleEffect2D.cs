using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// A particle effect shown by switching its object on and off (SetActive). Each time it is
    /// shown, its particle systems play again from the start.
    /// </summary>
    public class ParticleEffect2D : XBehaviour
    {
        public ParticleSystem[] Particles;

        public override void AutoGetComponents()
        {
            Particles = GetComponentsInChildren<ParticleSystem>();
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            Play();
        }

        public void Play()
        {
            if (Particles == null)
            {
                return;
            }

            for (int i = 0; i < Particles.Length; i++)
            {
                if (Particles[i] != null)
                {
                    Particles[i].Play();
                }
            }
        }
    }
}
