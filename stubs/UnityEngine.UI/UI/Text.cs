// Stand-in for UnityEngine.UI.Text (Unity UI package): the legacy text graphic; holds its string
// (nothing is drawn).
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        [SerializeField]
        protected string m_Text = string.Empty;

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
    }
}
