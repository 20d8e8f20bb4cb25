// Stand-in for TMPro.TMP_InputField (TextMesh Pro): an editable text field. Setting text (limited to
// characterLimit) updates the text component and placeholder and notifies onValueChanged; a click
// or a submit focuses it; a submit while focused sends onSubmit and ends editing (onEndEdit), as
// does losing the selection. Keyboard typing is not read: callers set text.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable, IPointerClickHandler, ISubmitHandler
    {
        [Serializable]
        public class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public class SelectionEvent : UnityEvent<string>
        {
        }

        [SerializeField]
        protected TMP_Text m_TextComponent;

        [SerializeField]
        protected Graphic m_Placeholder;

        [SerializeField]
        protected string m_Text = string.Empty;

        [SerializeField]
        private int m_CharacterLimit;

        [SerializeField]
        private OnChangeEvent m_OnValueChanged = new OnChangeEvent();

        [SerializeField]
        private SubmitEvent m_OnEndEdit = new SubmitEvent();

        [SerializeField]
        private SubmitEvent m_OnSubmit = new SubmitEvent();

        [SerializeField]
        private SelectionEvent m_OnSelect = new SelectionEvent();

        [SerializeField]
        private SelectionEvent m_OnDeselect = new SelectionEvent();

        private bool m_AllowInput;

        public TMP_Text textComponent
        {
            get { return m_TextComponent; }
            set
            {
                m_TextComponent = value;
                UpdateLabel();
            }
        }

        public Graphic placeholder
        {
            get { return m_Placeholder; }
            set
            {
                m_Placeholder = value;
                UpdateLabel();
            }
        }

        public string text
        {
            get { return m_Text; }
            set { SetText(value, true); }
        }

        public void SetTextWithoutNotify(string input)
        {
            SetText(input, false);
        }

        /// <summary>
        /// 0 means no limit; a lower limit cuts the current text.
        /// </summary>
        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                int limit = Math.Max(0, value);
                if (m_CharacterLimit == limit)
                {
                    return;
                }

                m_CharacterLimit = limit;
                SetText(m_Text, true);
            }
        }

        public OnChangeEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        public SubmitEvent onEndEdit
        {
            get { return m_OnEndEdit; }
            set { m_OnEndEdit = value; }
        }

        public SubmitEvent onSubmit
        {
            get { return m_OnSubmit; }
            set { m_OnSubmit = value; }
        }

        public SelectionEvent onSelect
        {
            get { return m_OnSelect; }
            set { m_OnSelect = value; }
        }

        public SelectionEvent onDeselect
        {
            get { return m_OnDeselect; }
            set { m_OnDeselect = value; }
        }

        public bool isFocused
        {
            get { return m_AllowInput; }
        }

        private void SetText(string value, bool sendCallback)
        {
            string newText = value ?? string.Empty;
            newText = newText.Replace("\0", string.Empty);
            if (m_CharacterLimit > 0 && newText.Length > m_CharacterLimit)
            {
                newText = newText.Substring(0, m_CharacterLimit);
            }

            if (m_Text == newText)
            {
                return;
            }

            m_Text = newText;
            UpdateLabel();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_Text);
            }
        }

        /// <summary>
        /// The text component shows the text; the placeholder shows only while it is empty.
        /// </summary>
        protected void UpdateLabel()
        {
            if (m_TextComponent != null)
            {
                m_TextComponent.text = m_Text;
            }

            if (m_Placeholder != null)
            {
                m_Placeholder.enabled = string.IsNullOrEmpty(m_Text);
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            UpdateLabel();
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
        /// Ends editing and sends onEndEdit with the text.
        /// </summary>
        public void DeactivateInputField()
        {
            if (!m_AllowInput)
            {
                return;
            }

            m_AllowInput = false;
            m_OnEndEdit.Invoke(m_Text);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            m_OnSelect.Invoke(m_Text);
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            m_OnDeselect.Invoke(m_Text);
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

        public virtual void OnSubmit(BaseEventData eventData)
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }

            if (!m_AllowInput)
            {
                ActivateInputField();
                return;
            }

            m_OnSubmit.Invoke(m_Text);
            DeactivateInputField();
        }
    }
}
