/*
 * Writes the application version followed by the Comment suffix into a TextMeshPro text, both
 * during editor auto-setting and at start. Comment is appended directly with no separator, so any
 * spacing must be part of Comment itself.
 */
using TMPro;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UIVersionText : XBehaviour
    {
        public TextMeshProUGUI Text;
        public string Comment;

        public override void AutoGetComponents()
        {
            Text = GetComponent<TextMeshProUGUI>();
        }

        public override void AutoSetting()
        {
            RefreshText();
        }

        public override void AutoNaming()
        {
        }

        protected override void OnStart()
        {
            base.OnStart();
            RefreshText();
        }

        private void RefreshText()
        {
            if (Text != null)
            {
                Text.text = Application.version.ToString() + Comment;
            }
        }
    }
}
