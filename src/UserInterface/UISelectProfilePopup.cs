/*
 * Popup for choosing, starting or deleting a save profile, one UCProfile card per slot. Opening
 * initializes every card and remembers which slot the data marks as selected. Deciding takes two
 * presses: the first press on a card highlights it, and a second press on the same card creates
 * the profile if the slot is empty, selects it in the data and closes the popup. Clear-save opens
 * a confirm group and locks the popup; Yes deletes the profile and No cancels, and both return
 * focus to the card and unlock after a short timer.
 */
using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.UserInterface
{
    public class UISelectProfilePopup : UIPopup
    {
        public UCProfile[] Profiles;
        public GameObject ConfirmGroup;
        public TSUIPointerEventButton ConfirmYesButton;
        public TSUIPointerEventButton ConfirmNoButton;

        /// <summary>
        /// Slot currently highlighted in the popup, compared against each press to detect the
        /// confirming second press.
        /// </summary>
        private int SelectedProfileIndex { get; set; }
        /// <summary>
        /// Slot whose clear-save opened the confirm group; OnConfirmYes and OnConfirmNo act on this
        /// slot.
        /// </summary>
        private int ConfirmProfileIndex { get; set; }

        /// <summary>
        /// Controller selection index focused when the popup opens or activates.
        /// </summary>
        private const int DEFAULT_SELECT_INDEX = 10001;
        /// <summary>
        /// Controller selection index focused when the delete confirmation is shown.
        /// </summary>
        private const int CONFIRM_DEFAULT_SELECT_INDEX = 12001;

        public override void AutoGetComponents()
        {
            Profiles = GetComponentsInChildren<UCProfile>();
            ConfirmGroup = this.FindGameObject("Rect/#Confirm");
            ConfirmYesButton =
                this.FindComponent<TSUIPointerEventButton>("Rect/#Confirm/#Buttons/Yes Button");
            ConfirmNoButton =
                this.FindComponent<TSUIPointerEventButton>("Rect/#Confirm/#Buttons/No Button");
        }

        public override void AutoSetting()
        {
            if (Profiles != null)
            {
                for (int i = 0; i < Profiles.Length; i++)
                {
                    // Card order in the hierarchy becomes the slot number used for save data.
                    Profiles[i].Index = i;
                }
            }
        }

        protected override void Awake()
        {
            base.Awake();

            ConfirmYesButton?.RegisterClickEvent(OnConfirmYes);
            ConfirmNoButton?.RegisterClickEvent(OnConfirmNo);
        }

        public override void Activate()
        {
            base.Activate();

            // Each step of the chain may be null, so the popup can activate with no UI manager or
            // controller present.
            XStaticBehaiour<UIManager>.Instance?.PopupManager?.SelectController?.RefreshOpen(DEFAULT_SELECT_INDEX, PointerEvents);
        }

        public override void Open()
        {
            base.Open();

            InitializeProfiles();
            ConfirmGroup?.SetActive(false);

            XStaticBehaiour<UIManager>.Instance?.PopupManager?.SelectController?.Select(DEFAULT_SELECT_INDEX);
            // Seeding from the saved selection means one press on the already-selected card
            // confirms at once.
            SelectedProfileIndex = GameApp.Instance.data.SelectedProfileIndex;
        }

        private void InitializeProfiles()
        {
            if (Profiles == null)
            {
                return;
            }

            foreach (var p in Profiles)
                p?.Initialize();
        }

        public override void LogicUpdate()
        {
            base.LogicUpdate();

            // The rest runs only while the popup is locked, which ShowExitConfirm sets; in that
            // state the cancel button acts as No.
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.IsLockPopup == false)
            {
                return;
            }

            if (ConfirmGroup.activeSelf == true)
            {
                if (Singleton<TSInputManager>.Instance.UICancelButton.CheckState(ButtonStates.ButtonDown))
                {
                    OnConfirmNo();
                }
            }
        }

        public void Decide(int profileIndex)
        {
            // A second press on the highlighted slot confirms. Example: with slot 1 saved as
            // selected, pressing card 2 moves the highlight to 2, and pressing card 2 again
            // creates or selects profile 2 and closes the popup.
            if (SelectedProfileIndex == profileIndex)
            {
                SelectProfile();
                CloseWithSuccess();
                return;
            }

            SelectedProfileIndex = profileIndex;

            for (int i = 0; i < Profiles.Length; i++)
            {
                Profiles[i].OnDecide(i == profileIndex);
            }
        }

        public void ClearSave(int profileIndex)
        {
            ShowExitConfirm();
            // The index is stored after the confirm group is shown but before any answer can
            // arrive, so Yes/No always see it.
            ConfirmProfileIndex = profileIndex;
        }

        private void ShowExitConfirm()
        {
            ConfirmGroup.SetActive(true);
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(CONFIRM_DEFAULT_SELECT_INDEX);

            XStaticBehaiour<UIManager>.Instance.PopupManager.IsLockPopup = true;
        }

        private void OnConfirmYes()
        {
            if (GameApp.Instance?.data == null)
            {
                return;
            }

            GameApp.Instance.data.DeleteProfile(ConfirmProfileIndex);
            // Re-initializing the card right after deletion switches it to the empty new-game
            // layout.
            Profiles[ConfirmProfileIndex].Initialize();

            ConfirmGroup?.SetActive(false);

            // Focus returns to the same card's decide button, since its clear-save button is
            // hidden once the slot is empty.
            int currentDecideButtonIndex = Profiles[ConfirmProfileIndex].DecideButton.SelectIndex;
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(currentDecideButtonIndex);

            // 입력이 너무 빠르게 들어가는 관계로 약간의 텀을 줌
            CoroutineNextTimer(0.5f, () =>
            {
                XStaticBehaiour<UIManager>.Instance.PopupManager.IsLockPopup = false;
            });
        }

        private void OnConfirmNo()
        {
            ConfirmGroup?.SetActive(false);

            // Focus returns to the clear-save button that opened the confirmation, and nothing is
            // deleted.
            int currentDecideButtonIndex = Profiles[ConfirmProfileIndex].ClearSaveButton.SelectIndex;
            XStaticBehaiour<UIManager>.Instance.PopupManager.SelectController.Select(currentDecideButtonIndex);

            // 입력이 너무 빠르게 들어가는 관계로 약간의 텀을 줌
            CoroutineNextTimer(0.5f, () =>
            {
                XStaticBehaiour<UIManager>.Instance.PopupManager.IsLockPopup = false;
            });
        }

        private void SelectProfile()
        {
            // A negative index leaves the data untouched. An empty slot gets a new profile before
            // it is selected.
            if (SelectedProfileIndex < 0)
            {
                return;
            }

            if (GameApp.Instance.data.FindProfile(SelectedProfileIndex) == null)
            {
                //New
                GameApp.Instance.data.CreateProfile(SelectedProfileIndex);
            }

            GameApp.Instance.data.SelectProfile(SelectedProfileIndex);
        }
    }
}
