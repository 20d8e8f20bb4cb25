// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): a snapshot of the state an Animator layer plays.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private int m_FullPath;
        private int m_Name;
        private int m_Tag;
        private float m_NormalizedTime;
        private float m_Length;
        private float m_Speed;
        private float m_SpeedMultiplier;
        private bool m_Loop;

        internal AnimatorStateInfo(int fullPathHash, int shortNameHash, float normalizedTime, float length, float speed, float speedMultiplier, bool loop)
        {
            m_FullPath = fullPathHash;
            m_Name = shortNameHash;
            m_Tag = 0;
            m_NormalizedTime = normalizedTime;
            m_Length = length;
            m_Speed = speed;
            m_SpeedMultiplier = speedMultiplier;
            m_Loop = loop;
        }

        public int fullPathHash { get { return m_FullPath; } }
        public int shortNameHash { get { return m_Name; } }
        public int tagHash { get { return m_Tag; } }
        public float normalizedTime { get { return m_NormalizedTime; } }
        public float length { get { return m_Length; } }
        public float speed { get { return m_Speed; } }
        public float speedMultiplier { get { return m_SpeedMultiplier; } }
        public bool loop { get { return m_Loop; } }

        // The short name or the full path ("Base Layer.Name").
        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return m_Name != 0 && (hash == m_Name || hash == m_FullPath);
        }

        // States carry no tag here (the empty tag).
        public bool IsTag(string tag)
        {
            return Animator.StringToHash(tag) == m_Tag;
        }
    }
}
