// Stand-in for UnityEngine.UI.Text (Unity UI package): the legacy text graphic; holds its string
// and text settings (nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_Text = string.Empty;

        [SerializeField]
        private int m_FontSize = 14;

        [SerializeField]
        private TextAnchor m_Alignment = TextAnchor.UpperLeft;

        /// <summary>
        /// A null value is stored as the empty string.
        /// </summary>
        public virtual string text
        {
            get { return m_Text; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    if (string.IsNullOrEmpty(m_Text))
                    {
                        return;
                    }

                    m_Text = string.Empty;
                    SetLayoutDirty();
                }
                else if (m_Text != value)
                {
                    m_Text = value;
                    SetLayoutDirty();
                }
            }
        }

        public int fontSize
        {
            get { return m_FontSize; }
            set
            {
                if (m_FontSize == value)
                {
                    return;
                }

                m_FontSize = value;
                SetLayoutDirty();
            }
        }

        public TextAnchor alignment
        {
            get { return m_Alignment; }
            set { m_Alignment = value; }
        }
    }
}
