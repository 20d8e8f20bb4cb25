// Stand-in for UnityEngine.Behaviour (Unity engine): a component that can be enabled or disabled. Changing
// enabled on an active object runs OnEnable/OnDisable, as in Unity.
using System;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        private bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                World.RefreshEnabledState(this);
            }
        }

        internal override bool IsEnabledFlag => m_Enabled;

        public bool isActiveAndEnabled => m_Live;
    }
}
