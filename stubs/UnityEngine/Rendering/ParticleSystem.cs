// Stand-in for UnityEngine.ParticleSystem (Unity engine): the main module's settings, no particles. Nothing here
// reads a play state, so Play has nothing to change.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        [SerializeField]
        private bool m_Loop = true;
        [SerializeField]
        private MinMaxGradient m_StartColor;

        #region modules

        // No particles are drawn, so nothing reads a colour: the stand-in keeps none.
        public struct MinMaxGradient
        {
            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient();
            }
        }

        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
            public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        #endregion

        public void Play()
        {
        }
    }
}
