// Stand-in for TMPro.TMP_InputField (TextMesh Pro): an editable text field that holds its text. Keyboard typing
// is not read: callers set text. Nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [SerializeField]
        protected string m_Text = string.Empty;

        public string text
        {
            get { return m_Text; }
            set { SetText(value); }
        }

        private void SetText(string value)
        {
            string newText = value ?? string.Empty;
            newText = newText.Replace("\0", string.Empty);
            m_Text = newText;
        }
    }
}
