/*
 * Shows a learn-skills shortcut and its background under a skill's details. This happens only
 * while the character skill popup is the centered popup and the skill tree key binding window is
 * not the first window. Refresh can only show these parts and never hides them, so hiding them
 * again relies on Clear.
 */
using ObmeRix.Data;
using TMPro;
using BeldeRen;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UISkillDetailsDown : UISkillDetailsElement
    {
        public Image Background;

        public TextMeshProUGUI RequiredSkillText;

        public UIShortcutElement LearnSkillsShortcut;

        public override void AutoGetComponents()
        {
            Background = this.FindComponent<Image>("Background");

            RequiredSkillText = this.FindComponent<TextMeshProUGUI>("Required Skill Text");

            LearnSkillsShortcut = GetComponentInChildren<UIShortcutElement>();
        }

        public override void Clear()
        {
            Background.SetActive(false);
            LearnSkillsShortcut.SetActive(false);
            RequiredSkillText.SetActive(false);
        }

        public override void Refresh()
        {
            // 스킬 창이 열려 있는지 확인
            if (UIManager.Instance != null &&
               UIManager.Instance.PopupManager.CenterPopupName == UIPopupNames.CharacterSkill &&
               UIManager.Instance.PopupManager.WindowFirstName != UIPopupNames.SkillTreeKeyBinding)
            {
                SetLearnSkillsShortcut();
            }
        }

        /// <summary>
        /// Returns without showing anything when no character is selected or the character fails
        /// the skill's level requirement. Only the Learnable and None states show the shortcut;
        /// every other state leaves it as it was.
        /// </summary>
        private void SetLearnSkillsShortcut()
        {
            VCharacter character = GameApp.GetSelectedCharacter();
            if (character == null)
            {
                return;
            }

            // 스킬 레벨 체크
            if (!character.Skill.CheckRequireLevel(_skillData))
            {
                return;
            }

            switch (_state)
            {
                case UISkillState.Learnable:
                case UISkillState.None:
                    {
                        LearnSkillsShortcut.SetActive(true);
                        LearnSkillsShortcut.Refresh();
                        Background.SetActive(true);
                        break;
                    }
            }
        }
    }
}
