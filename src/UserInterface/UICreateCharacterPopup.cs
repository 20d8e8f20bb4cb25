/*
 * Character creation popup. Image slots are filled from the player-camp character list. Selecting
 * a toggle shows that character's name and description and decides whether the create button is
 * usable. Pressing create adds the chosen character to the selected profile and closes the popup.
 * PlayerCharacterNames is loaded in AutoSetting and indexed by the toggle group's selected index,
 * so toggle order must match list order. Creation needs non-empty input text and a selected index
 * inside the list.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using TMPro;
using BeldeRen;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UICreateCharacterPopup : UIPopup
    {
        public XImage[] CharacterImages;
        public XTextPro NameText;
        public XTextPro DescText;
        public XToggleGroup ToggleGroup;
        public Button CreateButton;
        public TMP_InputField InputField;

        /// <summary>
        /// Filled by AutoSetting; both OnToggleOn and CreateCharacter index it with toggle
        /// positions.
        /// </summary>
        public List<CharacterNames> PlayerCharacterNames;

        public override void AutoGetComponents()
        {
            CharacterImages = this.FindComponentsInChildren<XImage>("Rect/Toggle Group");
            NameText = this.FindComponent<XTextPro>("Rect/Name Text");
            DescText = this.FindComponent<XTextPro>("Rect/Desc Text");
            CreateButton = this.FindComponent<Button>("Rect/Create Button");
            InputField = GetComponentInChildren<TMP_InputField>();
            ToggleGroup = GetComponentInChildren<XToggleGroup>();
        }

        public override void AutoSetting()
        {
            PlayerCharacterNames = JsonDataManager.GetCharacterNames(CharacterCamps.Player);
            for (int i = 0; i < CharacterImages.Length; i++)
            {
                // Images past the end of the list keep their current sprite; for example, 4 images
                // and 3 names leave the fourth untouched.
                if (PlayerCharacterNames.Count > i)
                {
                    CharacterImages[i].SetSprite(PlayerCharacterNames[i].GetSpriteName());
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();

            if (ToggleGroup != null)
            {
                // The toggle group and the button are optional; without them the popup opens but
                // nothing can be selected or created.
                ToggleGroup.RegisterOnToggleOnEvent(OnToggleOn);
            }

            if (CreateButton != null)
            {
                CreateButton.onClick.AddListener(CreateCharacter);
            }
        }

        public override void Open()
        {
            base.Open();

            // Clears the name input on every open, so TryCreateCharacter fails until new text is
            // typed.
            ResetInputField();
        }

        private void OnToggleOn(int index)
        {
            // The toggle index maps one-to-one onto PlayerCharacterNames.
            CharacterNames characterName = PlayerCharacterNames[index];
            SetNameText(characterName);
            SetDescText(characterName);
            AutoLockCreateButtun(characterName);
        }

        private void AutoLockCreateButtun(CharacterNames characterName)
        {
            if (CreateButton != null)
            {
                // Only MagicSwordman can be created; any other selection disables the button.
                CreateButton.interactable = characterName == CharacterNames.MagicSwordman;
            }
        }

        private void SetNameText(CharacterNames characterName)
        {
            if (NameText != null)
            {
                NameText.SetText(characterName.GetString());
            }
        }

        private void SetDescText(CharacterNames characterName)
        {
            if (DescText != null)
            {
                DescText.SetText(characterName.GetDescString());
            }
        }

        private void ResetInputField()
        {
            if (InputField != null)
            {
                InputField.text = null;
            }
        }

        private void CreateCharacter()
        {
            if (TryCreateCharacter())
            {
                VProfile profile = GameApp.GetSelectedProfile();
                if (profile != null)
                {
                    // TryCreateCharacter has already checked the selected index against the list
                    // count.
                    CharacterNames characterName = PlayerCharacterNames[ToggleGroup.SelectedIndex];
                    profile.AddAndSelectCharacter(characterName);
                    CloseWithSuccess();
                }
            }
        }

        private bool TryCreateCharacter()
        {
            // The input text is only checked for being non-empty; it is not passed on.
            if (string.IsNullOrEmpty(InputField.text))
            {
                return false;
            }

            // Rejects an index at or past the list end; for example, index 3 with 3 names fails.
            if (PlayerCharacterNames.Count <= ToggleGroup.SelectedIndex)
            {
                return false;
            }

            return true;
        }
    }
}
