using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Resource;
using ObmeRix.Setting;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Base of the popup windows. UIPopupManager spawns a popup from its prefab
    /// ("UI" + Name + "Popup"), registers its close callbacks, calls Open and then LogicUpdate
    /// every frame while it holds it. A popup ends with CloseWithSuccess or CloseWithFailure:
    /// OnClose runs, then the close callbacks in the order they were registered (the caller's
    /// before the manager's, which frees the manager's slot), and the popup goes back to its pool.
    /// Despawn on an open popup closes it with failure the same way.
    /// While a popup is open the manager's IsOpenPopup is set; it is cleared when the last main
    /// popup closes. Activate and Deactivate switch the popup between taking input (gamepad
    /// selection, per-frame updates) and standing behind another popup (DeactivateMode).
    /// </summary>
    public class UIPopup : XBehaviour
    {
        public UIPopupNames Name;

        /// <summary>
        /// The pointer elements the gamepad selection moves between. Filled from the children on
        /// Awake when the prefab does not list them.
        /// </summary>
        public TSUIPointerEvent[] PointerEvents;

        public UILocalizedText TitleText;

        private readonly List<UnityAction<bool>> _closeCallbacks = new List<UnityAction<bool>>();
        private bool _isOpened;
        private float _openTime;

        /// <summary>
        /// True while another popup has the input; the popup skips its own updates meanwhile.
        /// </summary>
        public bool DeactivateMode { get; private set; }

        /// <summary>
        /// Seconds after Open during which IsBlockInput is true.
        /// </summary>
        protected virtual float InputWaitTimeOnOpenPopup
        {
            get { return UIManager.WAIT_INPUT_TIME; }
        }

        /// <summary>
        /// True for InputWaitTimeOnOpenPopup seconds (real time) after Open, so the press that
        /// opened the popup is not taken as input to it as well.
        /// </summary>
        public bool IsBlockInput
        {
            get { return _isOpened && Time.unscaledTime - _openTime < InputWaitTimeOnOpenPopup; }
        }

        protected virtual void Awake()
        {
            if (PointerEvents == null || PointerEvents.Length == 0)
            {
                PointerEvents = GetComponentsInChildren<TSUIPointerEvent>(true);
            }
        }

        #region Open

        public virtual void Open()
        {
            _isOpened = true;
            _openTime = Time.unscaledTime;

            UIPopupManager popupManager = GetPopupManager();
            if (popupManager != null)
            {
                popupManager.IsOpenPopup = true;
            }

            Activate();
        }

        public virtual void Activate()
        {
            DeactivateMode = false;
        }

        public virtual void Deactivate()
        {
            DeactivateMode = true;
        }

        /// <summary>
        /// Called by UIPopupManager every frame while the popup is open.
        /// </summary>
        public virtual void LogicUpdate()
        {
        }

        #endregion

        #region Close

        public void RegisterCloseCallback(UnityAction<bool> callback)
        {
            if (callback != null)
            {
                _closeCallbacks.Add(callback);
            }
        }

        public void CloseWithSuccess()
        {
            Close(true);
        }

        public void CloseWithFailure()
        {
            Close(false);
        }

        /// <summary>
        /// Runs before the close callbacks, while the manager still holds the popup.
        /// </summary>
        public virtual void OnClose(bool result)
        {
        }

        /// <summary>
        /// Closes every popup the manager holds, this one included.
        /// </summary>
        protected virtual void CloseAll()
        {
            GetPopupManager()?.CloseAllPopups();
        }

        /// <summary>
        /// Returns the popup to its pool; an open popup is closed with failure first.
        /// </summary>
        public virtual void Despawn()
        {
            if (_isOpened)
            {
                Close(false);
                return;
            }

            ResourcesManager.Despawn(gameObject);
        }

        /// <summary>
        /// A popup closes once; a second close (the manager's own after a callback) does nothing.
        /// The callbacks are dropped after they ran, so a pooled popup starts its next use with
        /// none.
        /// </summary>
        private void Close(bool result)
        {
            if (!_isOpened)
            {
                return;
            }
            _isOpened = false;

            OnClose(result);

            UnityAction<bool>[] callbacks = _closeCallbacks.ToArray();
            _closeCallbacks.Clear();
            for (int i = 0; i < callbacks.Length; i++)
            {
                callbacks[i].Invoke(result);
            }

            UIPopupManager popupManager = GetPopupManager();
            if (popupManager != null && popupManager.TryAllClosePopup())
            {
                popupManager.IsOpenPopup = false;
            }

            Despawn();
        }

        #endregion

        #region Input

        /// <summary>
        /// Blocks the character's input until the end of the frame (the popup manager lifts it),
        /// so a press that closes the popup does not also act on the game behind it.
        /// </summary>
        public void StartBlockInput()
        {
            UIPopupManager popupManager = GetPopupManager();
            if (popupManager != null)
            {
                Singleton<GameSetting>.Instance.Input.BlockCharacterInput();
                popupManager.WaitUnlockCharacterInput();
            }
        }

        #endregion

        #region UI

        /// <summary>
        /// Shows the popup's name (the string under UIPopupNames_&lt;Name&gt;) in the title text.
        /// </summary>
        public void RefreshTitleText()
        {
            if (TitleText != null && Name != UIPopupNames.None)
            {
                TitleText.SetStringKey(Name.GetStringKey());
            }
        }

        /// <summary>
        /// A screen-centre floaty text (a warning, for example) that floats away at once.
        /// </summary>
        public void SpawnFloatyText(string content, UIFloatyMoveNames moveName)
        {
            UIFloatyText floatyText = ResourcesManager.SpawnUIFloatyText(content, moveName);
            if (floatyText != null)
            {
                floatyText.StartMove();
            }
        }

        private static UIPopupManager GetPopupManager()
        {
            UIManager uiManager = UIManager.Instance;
            return uiManager != null ? uiManager.PopupManager : null;
        }

        #endregion
    }
}
