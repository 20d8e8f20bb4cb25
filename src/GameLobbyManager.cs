/*
 * Wires the lobby's Create, Delete and Play buttons and keeps Delete and Play enabled only while a
 * character is selected. AutoGetComponents finds the buttons by object name, Awake attaches click
 * handlers, and OnStart plus the character-selected global event refresh their interactable state.
 * Create opens the character-creation popup and Play broadcasts a scene-change event for another
 * listener to handle.
 */
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix
{
    public class GameLobbyManager : XBehaviour
    {
        public UIMyCharacterToggleGroup MyCharacterToggleGroup;
        public Button CreateButton;
        public Button DeleteButton;
        public Button PlayButton;

        public override void AutoGetComponents()
        {
            MyCharacterToggleGroup = FindObjectOfType<UIMyCharacterToggleGroup>();
            // Searches every loaded Button and matches on the exact GameObject name. If two
            // buttons share a name the later one in the array wins; a name with no match leaves
            // its field null.
            Button[] buttons = FindObjectsOfType<Button>();
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i].name == "Create Button")
                {
                    CreateButton = buttons[i];
                }
                else if (buttons[i].name == "Delete Button")
                {
                    DeleteButton = buttons[i];
                }
                else if (buttons[i].name == "Play Button")
                {
                    PlayButton = buttons[i];
                }
            }
        }

        protected void Awake()
        {
            // Each listener is attached only when its button was found, so a missing button is
            // skipped here.
            if (CreateButton != null)
            {
                CreateButton.onClick.AddListener(SpawnPopup);
            }

            if (DeleteButton != null)
            {
                DeleteButton.onClick.AddListener(RemoveCharacter);
            }

            if (PlayButton != null)
            {
                PlayButton.onClick.AddListener(ChangeGameMainScene);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            RefreshButtons();
            RefreshCreateButton();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            // All three events carry an int slot index, which the handlers below ignore; they only
            // refresh button state.
            GlobalEvent<int>.Register(GlobalEventType.PLAYER_CHARACTER_ADDED, OnPlayerCharacterAdded);
            GlobalEvent<int>.Register(GlobalEventType.PLAYER_CHARACTER_REMOVED, OnPlayerCharacterRemoved);
            GlobalEvent<int>.Register(GlobalEventType.PLAYER_CHARACTER_SELECTED, OnPlayerCharacterSelected);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            // Removes the same method groups added in RegisterGlobalEvent, so the two lists must
            // stay in step for the handlers to be detached.
            GlobalEvent<int>.Unregister(GlobalEventType.PLAYER_CHARACTER_ADDED, OnPlayerCharacterAdded);
            GlobalEvent<int>.Unregister(GlobalEventType.PLAYER_CHARACTER_REMOVED, OnPlayerCharacterRemoved);
            GlobalEvent<int>.Unregister(GlobalEventType.PLAYER_CHARACTER_SELECTED, OnPlayerCharacterSelected);
        }

        private void OnPlayerCharacterAdded(int slotIndex)
        {
            RefreshCreateButton();
        }

        private void OnPlayerCharacterRemoved(int slotIndex)
        {
            RefreshCreateButton();
        }

        private void OnPlayerCharacterSelected(int slotIndex)
        {
            RefreshButtons();
        }

        private void RefreshButtons()
        {
            // Whether GameApp reports a selected character is the only input; Delete and Play are
            // always set together.
            if (GameApp.GetSelectedCharacter() != null)
            {
                DeleteButton.interactable = true;
                PlayButton.interactable = true;
            }
            else
            {
                DeleteButton.interactable = false;
                PlayButton.interactable = false;
            }
        }

        private void RefreshCreateButton()
        {
        }

        public void SpawnPopup()
        {
            // Opens the popup on the left side; OnDespawnPopup receives its bool result when it
            // closes.
            UIManager.Instance.PopupManager.SpawnLeftPopup(UIPopupNames.CreateCharacter, OnDespawnPopup);
        }

        public void RemoveCharacter()
        {
        }

        private void ChangeGameMainScene()
        {
            // Sends the event with no payload; the scene change itself happens in whatever handles
            // CHANGE_GAME_MAIN_SCENE.
            GlobalEvent.Send(GlobalEventType.CHANGE_GAME_MAIN_SCENE);
        }

        private void OnDespawnPopup(bool result)
        {
        }
    }
}
