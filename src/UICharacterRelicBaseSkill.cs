/*
 * Shows the level-1 UI description of one skill and matches this element's height to the text.
 * Refresh stores the skill name, then calls SetText.
 */
using BeldeRen;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix
{
    public class UICharacterRelicBaseSkill : XBehaviour
    {
        private SkillNames Name;

        public UILocalizedText ValueText;

        public override void AutoGetComponents()
        {
            ValueText = GetComponentInChildren<UILocalizedText>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // The description color is applied once at start, not on every refresh.
            ValueText?.SetTextColor(TSColors.Description);
        }

        public void Refresh(SkillNames skillName)
        {
            Name = skillName;

            SetText();
        }

        public void SetText()
        {
            ValueText.SetText(Name.GetSkillStateDescString(1, StringStyleType.UI));
            // The height is copied from the text after the new string is set, so the row grows or
            // shrinks with the description while its width stays the same.
            sizeDelta = new Vector3(sizeDelta.x, ValueText.sizeDelta.y);
        }
    }
}
