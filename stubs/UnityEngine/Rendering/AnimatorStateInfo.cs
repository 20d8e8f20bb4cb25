// Stand-in for UnityEngine.AnimatorStateInfo (Unity engine): a snapshot of the state an Animator layer plays.
namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        private int m_FullPath;
        private int m_Name;
        private float m_Length;

        internal AnimatorStateInfo(int fullPathHash, int shortNameHash, float length)
        {
            m_FullPath = fullPathHash;
            m_Name = shortNameHash;
            m_Length = length;
        }

        public float length { get { return m_Length; } }

        // The short name or the full path ("Base Layer.Name").
        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return m_Name != 0 && (hash == m_Name || hash == m_FullPath);
        }
    }
}
