// Stand-in for TMPro.TMP_InputField (TextMesh Pro): an editable text field that holds its text. A click or a
// selection focuses it (selecting it in the EventSystem); losing the selection ends editing. Keyboard typing is
// not read: callers set text. Nothing is drawn.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable, IPointerClickHandler
    {
        [SerializeField]
        protected string m_Text = string.Empty;

        private bool m_AllowInput;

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

        protected override void OnDisable()
        {
            m_AllowInput = false;
            base.OnDisable();
        }

        /// <summary>
        /// Focuses the field for editing (selecting it in the EventSystem).
        /// </summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable() || m_AllowInput)
            {
                return;
            }

            m_AllowInput = true;
            if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != gameObject)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
        }

        /// <summary>
        /// Ends editing.
        /// </summary>
        public void DeactivateInputField()
        {
            m_AllowInput = false;
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            ActivateInputField();
        }
    }
}
