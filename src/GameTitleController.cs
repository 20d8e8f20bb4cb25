/*
 * Runs the title menu: up, down and submit input move through a toggle group and execute the
 * selected entry, and each entry index opens a popup or quits. LateUpdate polls the input manager
 * only while no popup is open, and stick moves and submits are rate-limited by a shared timer.
 * Executing a toggle reaches OnExecuteTitleToggle through the callback registered in Awake.
 * Confirming the profile popup starts the game, going to the main scene when a character is
 * selected and to the prologue otherwise.
 */
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class GameTitleController : XBehaviour
    {
        public GameTitleScene TitleScene;
        public UIToggleGroup TitleToggleGroup;
        public UICanvasGroupFader TitleCanvas;

        private UIPopup _popup;
        /// <summary>
        /// Seconds since the last stick move or submit, compared against 0.15 s before any input is
        /// read.
        /// </summary>
        private float _currentInputWaitTime = 0f;

        public override void AutoGetComponents()
        {
            TitleScene = GameObject.FindObjectOfType<GameTitleScene>();
            TitleCanvas = this.FindComponent<UICanvasGroupFader>("Title Canvas");
            // The toggle group is searched for under the title canvas, so when no "Title Canvas"
            // is found it stays null and every later toggle call is skipped through the
            // null-conditional operators.
            TitleToggleGroup = TitleCanvas?.GetComponentInChildren<UIToggleGroup>();
        }

        protected void Awake()
        {
            TitleToggleGroup?.RegisterExecuteCallback(OnExecuteTitleToggle);
            TitleCanvas?.gameObject.SetActive(true);
        }

        private void LateUpdate()
        {
            if (UIManager.Instance == null)
            {
                return;
            }

            // Returning here also skips the timer increment and ProcessButtonStates below, so
            // while a popup is open the timer holds its value and button states are not processed
            // by this object.
            if (UIManager.Instance.PopupManager.IsOpenPopup == true)
            {
                return;
            }

            // Stick moves and submits reset the timer, so a held stick repeats at most once every
            // 0.15 s; up and down button presses leave the timer as it is.
            if (_currentInputWaitTime > 0.15f)
            {
                // Input state is refreshed before any button or stick is read in this frame.
                Singleton<TSInputManager>.Instance.GetInputState();

                // Within each direction the else-if chain lets only one source act per frame: the
                // button first, then the left stick, then the right pad. Up and down are checked
                // independently, so both can fire in the same frame.
                if (Singleton<TSInputManager>.Instance.UIMoveUpButton.CheckState(ButtonStates.ButtonDown))
                {
                    TitleToggleGroup?.MovePrev();
                }
                else if (Singleton<TSInputManager>.Instance.PrimaryMovement.y > 0.5f)
                {
                    TitleToggleGroup?.MovePrev();
                    _currentInputWaitTime = 0f;
                }
                else if (Singleton<TSInputManager>.Instance.RightPadMovement.y > 0.5f)
                {
                    TitleToggleGroup?.MovePrev();
                    _currentInputWaitTime = 0f;
                }

                if (Singleton<TSInputManager>.Instance.UIMoveDownButton.CheckState(ButtonStates.ButtonDown))
                {
                    TitleToggleGroup?.MoveNext();
                }
                else if (Singleton<TSInputManager>.Instance.PrimaryMovement.y < -0.5f)
                {
                    TitleToggleGroup?.MoveNext();
                    _currentInputWaitTime = 0f;
                }
                else if (Singleton<TSInputManager>.Instance.RightPadMovement.y < -0.5f)
                {
                    TitleToggleGroup?.MoveNext();
                    _currentInputWaitTime = 0f;
                }

                // Either submit button executes the currently selected toggle.
                if (Singleton<TSInputManager>.Instance.UISubmitButton.CheckState(ButtonStates.ButtonDown) ||
                Singleton<TSInputManager>.Instance.UISubmit2Button.CheckState(ButtonStates.ButtonDown))
                {
                    TitleToggleGroup?.Execute();
                    _currentInputWaitTime = 0f;
                }
            }

            // The timer grows only on frames that get past the popup check, and
            // ProcessButtonStates runs after all reads in such a frame.
            _currentInputWaitTime += Time.deltaTime;
            Singleton<TSInputManager>.Instance.ProcessButtonStates();
        }

        private void OnExecuteTitleToggle(UIToggle toggle)
        {
            // Index 0 opens profile selection, 1 the game options (closed through
            // OnDespawnPausePopup), 2 the credits and 3 quits; any other index does nothing.
            switch (toggle.Index)
            {
                case 0:
                    _popup = UIManager.Instance.PopupManager.SpawnCenterPopup(UIPopupNames.SelectProfile, OnDespawnSelectProfilePopup);
                    break;

                case 1:
                    _popup = UIManager.Instance.PopupManager.SpawnCenterPopup(UIPopupNames.GameOption, OnDespawnPausePopup);
                    break;

                case 2:
                    _popup = UIManager.Instance.PopupManager.SpawnCenterPopup(UIPopupNames.Credits, OnDespawnCreditsPopup);
                    break;

                case 3:
                    QuitGame();
                    break;
            }
        }

        private void OnDespawnSelectProfilePopup(bool popupResult)
        {
            // Only a true popup result starts the game; _popup is cleared whatever the result.
            if (popupResult == true)
            {
                StartGame();
            }

            _popup = null;
        }

        private void OnDespawnPausePopup(bool popupResult)
        {
            _popup = null;
        }

        private void OnDespawnCreditsPopup(bool popupResult)
        {
            _popup = null;
        }

        private void StartGame()
        {
            // Without a TitleScene reference, a confirmed profile does not change scenes.
            if (TitleScene != null)
            {
                if (GameApp.GetSelectedCharacter() != null)
                {
                    TitleScene.StartChangeMainScene();
                }
                else
                {
                    TitleScene.StartChangePrologueScene();
                }
            }
        }

        private void QuitGame()
        {
            // Application.Quit is ignored in the Unity Editor, so this only closes a built player.
            Application.Quit();
        }
    }
}
