// Stand-in for UnityEngine.TextAsset (Unity engine): the contents of a text or binary file that
// Resources.Load<TextAsset> read (text decoded as UTF-8, without a byte order mark).
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] m_Bytes;
        private string m_Text;

        internal TextAsset(byte[] bytes)
        {
            m_Bytes = bytes;
        }

        public string text
        {
            get
            {
                if (m_Text == null)
                {
                    int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
                    m_Text = Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
                }
                return m_Text;
            }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
