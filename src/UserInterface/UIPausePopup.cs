/*
 * Runs the in-game pause menu, which has two inner panels, options and exit confirmation, both
 * hidden on each Open. While the menu is open, the player is held temporarily invulnerable under a
 * key of this popup, and OnClose releases that hold. Activate locks or unlocks Give Up based on
 * the current stage's map type, re-runs the child indexers and starts gamepad selection at 10000.
 * Showing either panel sets the popup manager's IsLockPopup flag. LogicUpdate reacts to cancel
 * only while that flag is set, and hiding a panel clears the flag after a 0.5 second timer.
 */
using UnityEngine;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;

namespace ObmeRix.UserInterface
{
    public class UIPausePopup : UIGameOptionPopup
    {
        public GameObject OptionGroup;
        public GameObject ConfirmGroup;

        public TSUIPointerEventButton ContinueButton;
        public TSUIPointerEventButton GameOptionButton;
        public TSUIPointerEventButton GiveUpButton;
        public TSUIPointerEventButton ExitButton;
        public TSUIPointerEventButton ConfirmYesButton;
        public TSUIPointerEventButton ConfirmNoButton;

        /// <summary>
        /// Default select indices: the main buttons, the options panel and the confirm panel.
        /// </summary>
        private const int PAUSE_DEFAULT_SELECT_INDEX = 10000;
        private const int OPTION_DEFAULT_SELECT_INDEX = 11000;
        private const int CONFIRM_DEFAULT_SELECT_INDEX = 12001;

        public override void AutoGetComponents()
        {
            OptionGroup = this.FindGameObject("Rect/#Option");
            ConfirmGroup = this.FindGameObject("Rect/#Confirm");

            // GetComponentsInChildren without includeInactive skips inactive children, so only
            // indexers that are active when this runs are collected.
            Indexers = GetComponentsInChildren<TSUIPointerEventIndexer>();

            ContinueButton = this.FindComponent<TSUIPointerEventButton>("Rect/#Buttons/Continue Button");
            GameOptionButton = this.FindComponent<TSUIPointerEventButton>("Rect/#Buttons/GameOption Button");
            GiveUpButton = this.FindComponent<TSUIPointerEventButton>("Rect/#Buttons/GiveUp Button");
            ExitButton = this.FindComponent<TSUIPointerEventButton>("Rect/#Buttons/Exit Button");
            ConfirmYesButton = this.FindComponent<TSUIPointerEventButton>("Rect/#Confirm/#Buttons/Yes Button");
            ConfirmNoButton = this.FindComponent<TSUIPointerEventButton>("Rect/#Confirm/#Buttons/No Button");
        }

        protected override void Awake()
        {
            base.Awake();

            // Null-conditional calls skip any button the path lookup did not find.
            ContinueButton?.RegisterClickEvent(Continue);
            GameOptionButton?.RegisterClickEvent(GameOption);
            GiveUpButton?.RegisterClickEvent(GiveUp);
            ExitButton?.RegisterClickEvent(Exit);
            // BackButton is inherited and closes the options panel, not the whole pause menu.
            BackButton?.RegisterClickEvent(HideOptions);
            ConfirmYesButton?.RegisterClickEvent(GoToTitle);
            ConfirmNoButton?.RegisterClickEvent(HideExitConfirm);
        }

        public override void Open()
        {
            ResetTextColor();

            base.Open();

            // Passing this as the key lets ResetInvulnerable in OnClose release the same hold.
            SetInvulnerable();

            // Hiding both panels on every Open means the menu always reopens on the main buttons.
            OptionGroup?.SetActive(false);
            ConfirmGroup?.SetActive(false);
        }

        public override void OnClose(bool result)
        {
            base.OnClose(result);

            ResetInvulnerable();
        }

        public void ResetTextColor()
        {
            ContinueButton.NameText.ResetTextColor();
            GameOptionButton.NameText.ResetTextColor();
            GiveUpButton.NameText.ResetTextColor();
            ExitButton.NameText.ResetTextColor();
        }

        private void SetInvulnerable()
        {
            PlayerCharacter player = Singleton<CharacterManager>.Instance.Player;
            if (player != null)
            {
                player.MyVital.Life.SetTemporarilyInvulnerable(this);
            }
        }

        private void ResetInvulnerable()
        {
            PlayerCharacter player = Singleton<CharacterManager>.Instance.Player;
            if (player != null)
            {
                player.MyVital.Life.ResetTemporarilyInvulnerable(this);
            }
        }

        public override void Activate()
        {
            base.Activate();

            // GetBlockGiveUp returns true when Give Up should be locked.
            SetupButtonIndex(GetBlockGiveUp());

            UIManager.Instance.PopupManager.SelectController.RefreshOpen(PAUSE_DEFAULT_SELECT_INDEX, PointerEvents);
        }

        /// <summary>
        /// Returns false, which allows Give Up, only when a profile and its current stage asset are
        /// both found and the map type is one of the four listed. Example: a stage of type Edmea
        /// gives false, so the button is unlocked. A missing profile, a missing stage or any other
        /// map type gives true, which locks it.
        /// </summary>
        private bool GetBlockGiveUp()
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                StageAsset stageAsset = ScriptableDataManager.FindStage(profile.Stage.CurrentStageName);
                if (stageAsset != null)
                {
                    Stage.MapTypes mapType = stageAsset.Data.Type;
                    if (mapType == Stage.MapTypes.Chiron ||
                        mapType == Stage.MapTypes.Edmea ||
                        mapType == Stage.MapTypes.Talmevia ||
                        mapType == Stage.MapTypes.RootOfTulev
                        )
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void SetupButtonIndex(bool isBlockGiveup)
        {
            if (isBlockGiveup)
            {
                GiveUpButton.Lock();
            }
            else
            {
                GiveUpButton.Unlock();
            }

            // Indexers are set up after Lock or Unlock so they see the Give Up button's current
            // lock state.
            if (Indexers != null)
            {
                for (int i = 0; i < Indexers.Length; i++)
                {
                    Indexers[i].SetupIndex();
                }
            }
        }

        public override void LogicUpdate()
        {
            base.LogicUpdate();

            // With no panel open the flag is false, so only the base update runs.
            if (UIManager.Instance.PopupManager.IsLockPopup == false)
            {
                return;
            }

            // Confirm is checked before options, so if both panels are active, cancel closes the
            // confirm panel first.
            if (ConfirmGroup.activeSelf)
            {
                if (Singleton<TSInputManager>.Instance.UICancelButton.CheckState(ButtonStates.ButtonDown))
                {
                    HideExitConfirm();
                }
            }
            else if (OptionGroup.activeSelf)
            {
                if (Singleton<TSInputManager>.Instance.UICancelButton.CheckState(ButtonStates.ButtonDown))
                {
                    HideOptions();
                }
            }
        }

        private void Continue()
        {
            UIManager.Instance.PopupManager.DespawnPausePopup();
        }

        private void GameOption()
        {
            ShowOptions();
        }

        private void GiveUp()
        {
            // In-game data is cleared before returning to title. GoToTitle from the confirm panel
            // sends the same event without clearing.
            GameApp.Instance.data.ClearIngameData();
            GlobalEvent.Send(GlobalEventType.MOVE_TO_TITLE);
        }

        private void Exit()
        {
            ShowExitConfirm();
        }

        private void ShowOptions()
        {
            OptionGroup.SetActive(true);

            ResetUnderlineEventButton(ContinueButton);
            ResetUnderlineEventButton(GameOptionButton);
            ResetUnderlineEventButton(GiveUpButton);
            ResetUnderlineEventButton(ExitButton);

            UIManager.Instance.PopupManager.SelectController.Select(OPTION_DEFAULT_SELECT_INDEX);
            // Setting the lock flag turns on the cancel handling in LogicUpdate.
            UIManager.Instance.PopupManager.IsLockPopup = true;
        }

        private void HideOptions()
        {
            OptionGroup.SetActive(false);

            // Focus goes back to the button that opened the panel.
            UIManager.Instance.PopupManager.SelectController.Select(GameOptionButton.SelectIndex);
            // The lock flag stays set for 0.5 seconds after the panel hides, and then UnlockPopup
            // clears it.
            CoroutineNextTimer(0.5f, UnlockPopup);
        }

        /// <summary>
        /// Shows or hides the button's value image, and does nothing when the button or its image
        /// is null.
        /// </summary>
        private void SetActiveEventButton(TSUIPointerEventButton button, bool isActive)
        {
            if (button != null && button.ValueImage != null)
            {
                button.ValueImage.SetActive(isActive);
            }
        }

        private void ResetUnderlineEventButton(TSUIPointerEventButton button)
        {
            if (button != null)
            {
                button.ResetUnderline();
            }
        }

        private void ShowExitConfirm()
        {
            ConfirmGroup.SetActive(true);

            ResetUnderlineEventButton(ConfirmYesButton);
            ResetUnderlineEventButton(ConfirmNoButton);

            // Focus moves into the confirm panel at its default index.
            UIManager.Instance.PopupManager.SelectController.Select(CONFIRM_DEFAULT_SELECT_INDEX);
            UIManager.Instance.PopupManager.IsLockPopup = true;
        }

        private void HideExitConfirm()
        {
            ConfirmGroup.SetActive(false);

            UIManager.Instance.PopupManager.SelectController.Select(ExitButton.SelectIndex);
            // As with HideOptions, focus returns to the opening button and the unlock waits 0.5
            // seconds.
            CoroutineNextTimer(0.5f, UnlockPopup);
        }

        private void GoToTitle()
        {
            GlobalEvent.Send(GlobalEventType.MOVE_TO_TITLE);
        }

        private void UnlockPopup()
        {
            UIManager.Instance.PopupManager.IsLockPopup = false;
        }
    }
}
