/*
 * Shows the selected character's portrait, name and level in the inventory. The character is read
 * through GameApp on every access. Refresh runs each time the object is enabled, so the panel
 * reflects whichever character is selected at that moment. When there is no app instance or no
 * selection, each setter leaves its widget unchanged.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;
using Sirenix.OdinInspector;

namespace ObmeRix.UserInterface
{
    public class UIInventoryCharacterInfo : XBehaviour
    {
        public bool IsStringText = true;

        [Title("Assign")]
        public Image CharacterImage;
        public UILocalizedText CharacterNameText;
        public UILocalizedText CharacterLevelText;

        /// <summary>
        /// Null when GameApp.Instance is null; otherwise whatever GetSelectedCharacter returns,
        /// which each setter still null-checks.
        /// </summary>
        private VCharacter _characterInfo
        {
            get
            {
                if (GameApp.Instance != null)
                {
                    return GameApp.GetSelectedCharacter();
                }
                return null;
            }
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            Refresh();
        }

        public override void AutoGetComponents()
        {
            CharacterImage = this.FindComponent<Image>("Character Image/Image");
            CharacterNameText = this.FindComponent<UILocalizedText>("Character Name Text");
            CharacterLevelText = this.FindComponent<UILocalizedText>("Character Level Text");
        }

        public void Refresh()
        {
            SetCharacterImage();
            SetCharacterName();
            SetCharacterLevelText();
        }

        private void SetCharacterImage()
        {
            if (_characterInfo != null)
            {
                // A character named None gets a fixed placeholder card sprite instead of a
                // name-based sprite.
                if (_characterInfo.Name != CharacterNames.None)
                {
                    CharacterImage.SetSprite(_characterInfo.Name.GetSpriteName(), true);
                }
                else
                {
                    CharacterImage.SetSprite("ui_character_card_none", true);
                }
            }
        }

        private void SetCharacterName()
        {
            if (_characterInfo != null)
            {
                CharacterNameText.SetText(_characterInfo.Name.GetString());
            }
        }

        private void SetCharacterLevelText()
        {
            if (_characterInfo != null)
            {
                // Formats as e.g. "Lv.12" for level 12; the "Lv." prefix is a fixed literal.
                string level = string.Format("Lv.{0}", _characterInfo.Level);
                CharacterLevelText.SetText(level);
            }
        }
    }
}
