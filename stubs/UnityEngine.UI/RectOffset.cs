// Stand-in for UnityEngine.RectOffset (Unity engine): left / right / top / bottom insets, the
// padding of UI layout groups.
using System;

namespace UnityEngine
{
    [Serializable]
    public class RectOffset
    {
        [SerializeField]
        private int m_Left;

        [SerializeField]
        private int m_Right;

        [SerializeField]
        private int m_Top;

        [SerializeField]
        private int m_Bottom;

        public RectOffset()
        {
        }

        public int left
        {
            get { return m_Left; }
            set { m_Left = value; }
        }

        public int top
        {
            get { return m_Top; }
            set { m_Top = value; }
        }

        /// <summary>
        /// left + right.
        /// </summary>
        public int horizontal
        {
            get { return m_Left + m_Right; }
        }

        /// <summary>
        /// top + bottom.
        /// </summary>
        public int vertical
        {
            get { return m_Top + m_Bottom; }
        }

        public override string ToString()
        {
            return string.Format("RectOffset (l:{0} r:{1} t:{2} b:{3})", m_Left, m_Right, m_Top, m_Bottom);
        }
    }
}
