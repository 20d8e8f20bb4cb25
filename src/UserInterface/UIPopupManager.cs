/*
 * Keeps one reference per popup slot (toggle, center, left, right, mini, dialogue, tutorial, two
 * window layers, pause and unclosable) and routes spawning, closing and per-frame updates through
 * those slots. Each spawn method creates a popup with ResourcesManager, stores it in its slot,
 * registers the caller's callback plus an OnClose handler that empties the slot, and opens it.
 * Some slots refuse a second popup, while the tutorial, window and unclosable slots replace the
 * old one. LogicUpdate is the per-frame entry: it reads the popup shortcut buttons, ticks each
 * filled slot, then turns a released cancel or pause button into a pause popup or a layered close.
 * The flags IsLockPopup, BlockSpawnPopup, IsOpenDialoguePopup and IsLockCancelPopup are shared
 * state that gate these input paths, and the pause and unclosable spawn and close paths set or
 * clear them.
 */
using System.Collections;
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.Setting;
using RewiredConsts;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.UserInterface {

    /// <summary>
    /// ㆍUI 팝업창 매니저
    /// </summary>
    public class UIPopupManager : XBehaviour {
        #region Variables

        [Rename("팝업 캔버스")]
        public Canvas PopupCanvas;
        /// <summary>
        /// Filled from this same GameObject by AutoGetComponents. OpenPopup reaches it with a
        /// null-conditional call, so if the component is missing, shortcut opening simply does
        /// nothing.
        /// </summary>
        public UITogglePopupController ToggleController;
        /// <summary>
        /// Also filled by AutoGetComponents. Unlike ToggleController, it is dereferenced without a
        /// null check in LogicUpdate, CheckActivate and SwitchItemPopup, so the component must be
        /// present on this GameObject.
        /// </summary>
        public UIPopupSelectController SelectController;

        [Rename("캔버스 그룹")]
        public CanvasGroup CanvasGroup;

        /// <summary>
        /// Read only by TryPausePopups. When false, releasing the pause button is handled exactly
        /// like cancel and only closes popups; the pause popup is never spawned from input.
        /// </summary>
        [Rename("셋팅 팝업")]
        public bool UsePausePopup = false;

        [Rename("첫 번째 캔슬 UI")]
        public RectTransform FirstCancelUI;

        /// <summary>
        /// Backing field of IsOpenPopup; only ActivatePopup and DeactivatePopup write it.
        /// </summary>
        private bool _isOpenPopup;

        #endregion Variables


        #region Variables - Property

        /// <summary>
        /// Typed wrapper over SpawnCenterPopup that returns the T component of the popup in the
        /// center slot, or default(T) when nothing could be spawned. SpawnCenterPopup returns the
        /// existing popup when the slot is taken, so T can come from a popup other than popupName,
        /// and GetComponent yields null if that popup has no T.
        /// </summary>
        public T SpawnCenterPopup<T>(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            UIPopup popup = SpawnCenterPopup(popupName, despawnCallback);
            if (popup != null) {
                return popup.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Same pattern as the center wrapper. An occupied left slot is not replaced, so T is read
        /// from whatever left popup is already there.
        /// </summary>
        public T SpawnLeftPopup<T>(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            UIPopup popup = SpawnLeftPopup(popupName, despawnCallback);
            if (popup != null) {
                return popup.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Same pattern for the right slot, which is also kept rather than replaced when filled.
        /// </summary>
        public T SpawnRightPopup<T>(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            UIPopup popup = SpawnRightPopup(popupName, despawnCallback);
            if (popup != null) {
                return popup.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Same pattern for the mini slot; a filled mini slot is returned unchanged.
        /// </summary>
        public T SpawnMiniPopup<T>(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            UIPopup popup = SpawnMiniPopup(popupName, despawnCallback);
            if (popup != null) {
                return popup.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Same pattern for the dialogue slot; a filled dialogue slot is returned unchanged.
        /// </summary>
        public T SpawnDialoguePopup<T>(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            UIPopup popup = SpawnDialoguePopup(popupName, despawnCallback);
            if (popup != null) {
                return popup.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Here the underlying SpawnTutorialPopup first despawns any current tutorial popup. T
        /// therefore comes from a newly spawned popup, or is default when the spawn fails.
        /// </summary>
        public T SpawnTutorialPopup<T>(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            UIPopup popup = SpawnTutorialPopup(popupName, despawnCallback);
            if (popup != null) {
                return popup.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Replacing wrapper: SpawnWindowFirstPopup despawns the current first window before
        /// spawning popupName.
        /// </summary>
        public T SpawnWindowFirstPopup<T>(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            UIPopup popup = SpawnWindowFirstPopup(popupName, despawnCallback);
            if (popup != null) {
                return popup.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Replacing wrapper for the second window layer, with the same despawn-then-spawn order.
        /// </summary>
        public T SpawnWindowSecondPopup<T>(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            UIPopup popup = SpawnWindowSecondPopup(popupName, despawnCallback);
            if (popup != null) {
                return popup.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Takes no name because the pause slot always spawns UIPopupNames.Pause. An already open
        /// pause popup is returned as it is.
        /// </summary>
        public T SpawnPausePopup<T>(UnityAction<bool> despawnCallback = null) {
            UIPopup popup = SpawnPausePopup(despawnCallback);
            if (popup != null) {
                return popup.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Replacing wrapper for the unclosable slot. A successful spawn also turns on IsLockPopup
        /// and BlockSpawnPopup.
        /// </summary>
        public T SpawnUnclosablePopup<T>(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            UIPopup popup = SpawnUnclosablePopup(popupName, despawnCallback);
            if (popup != null) {
                return popup.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Non-null only when the right slot holds a popup named Inventory. The as cast also yields
        /// null if that popup is not a UIInventoryPopup.
        /// </summary>
        public UIInventoryPopup InventoryPopup {
            get {
                if (RightPopupName == UIPopupNames.Inventory) {
                    return RightPopup as UIInventoryPopup;
                }
                return null;
            }
        }

        /// <summary>
        /// Each slot holds at most one popup, and null means empty. Spawn methods fill the slots;
        /// Despawn methods, CloseAllPopups and the OnClose handlers registered at spawn set them
        /// back to null.
        /// </summary>
        public UIPopup TogglePopup { get; set; }
        public UIPopup CenterPopup { get; set; }
        public UIPopup LeftPopup { get; set; }
        public UIPopup RightPopup { get; set; }
        public UIPopup MiniPopup { get; set; }
        public UIPopup DialoguePopup { get; set; }
        public UIPopup TutorialPopup { get; set; }
        public UIPopup WindowFirstPopup { get; set; }
        public UIPopup WindowSecondPopup { get; set; }
        public UIPopup PausePopup { get; set; }
        public UIPopup UnclosablePopup { get; set; }

        /// <summary>
        /// The name properties turn an empty slot into UIPopupNames.None. The Switch methods and
        /// TryCloseAllPopups compare against None rather than testing the slot for null.
        /// </summary>
        public UIPopupNames TogglePopupName {
            get {
                if (TogglePopup != null) {
                    return TogglePopup.Name;
                }
                return UIPopupNames.None;
            }
        }

        public UIPopupNames CenterPopupName {
            get {
                if (CenterPopup != null) {
                    return CenterPopup.Name;
                }
                return UIPopupNames.None;
            }
        }

        public UIPopupNames LeftPopupName {
            get {
                if (LeftPopup != null) {
                    return LeftPopup.Name;
                }
                return UIPopupNames.None;
            }
        }

        public UIPopupNames RightPopupName {
            get {
                if (RightPopup != null) {
                    return RightPopup.Name;
                }
                return UIPopupNames.None;
            }
        }

        public UIPopupNames MiniPopupName {
            get {
                if (MiniPopup != null) {
                    return MiniPopup.Name;
                }
                return UIPopupNames.None;
            }
        }

        public UIPopupNames DialogueName {
            get {
                if (DialoguePopup != null) {
                    return DialoguePopup.Name;
                }
                return UIPopupNames.None;
            }
        }

        public UIPopupNames WindowFirstName {
            get {
                if (WindowFirstPopup != null) {
                    return WindowFirstPopup.Name;
                }
                return UIPopupNames.None;
            }
        }

        public UIPopupNames WindowSecondName {
            get {
                if (WindowSecondPopup != null) {
                    return WindowSecondPopup.Name;
                }
                return UIPopupNames.None;
            }
        }

        public UIPopupNames UnclosablePopupName {
            get {
                if (UnclosablePopup != null) {
                    return UnclosablePopup.Name;
                }
                return UIPopupNames.None;
            }
        }

        public bool Activate { get; set; }
        /// <summary>
        /// While set, the skill, item and inventory shortcut buttons are ignored in
        /// UpdatePopupButtons. In this class only ResetValues writes it, setting it to false.
        /// </summary>
        public bool IsOpenDialoguePopup { get; set; }
        /// <summary>
        /// While set, UpdatePopupButtons ignores the shortcut buttons and TryCloseAllPopups ignores
        /// cancel and pause. SpawnUnclosablePopup sets it; DespawnPausePopup,
        /// CancelWindowFirstPopup, CloseAllPopups, ResetValues and OnCloseUnclosablePopup clear it.
        /// </summary>
        public bool IsLockPopup { get; set; }

        /// <summary>
        /// Blocks only the shortcut buttons, not cancel. It is set while the pause or unclosable
        /// popup is open, and cleared by DespawnPausePopup, ResetValues and OnCloseUnclosablePopup
        /// when no pause popup remains.
        /// </summary>
        public bool BlockSpawnPopup { get; set; }
        public bool IsMovingInputUI { get; set; }

        /// <summary>
        /// The setter never stores value directly: true goes through ActivatePopup and false
        /// through DeactivatePopup. LogicUpdate reads this flag to choose between spawning the
        /// pause popup and closing popups.
        /// </summary>
        public bool IsOpenPopup {
            get => _isOpenPopup;
            set {
                if (value) {
                    ActivatePopup();
                } else {
                    DeactivatePopup();
                }
            }
        }

        /// <summary>
        /// When set, CloseAllPopups still resets the cursor and closes the mini popup, but stops
        /// before any other slot. In this class it is cleared only at the very end of
        /// CloseAllPopups, which a set flag never reaches, so whoever sets it must also clear it.
        /// </summary>
        public bool IsLockCancelPopup { get; set; }

        /// <summary>
        /// True only when the left slot holds one of the three shop popups; an empty left slot
        /// gives None and therefore false.
        /// </summary>
        public bool IsLeftShopPopup {
            get {
                var leftPopupName = LeftPopupName;

                switch (leftPopupName) {
                    case UIPopupNames.EquipmentShop:
                    case UIPopupNames.ConsumablesShop:
                    case UIPopupNames.ExchangeShop:
                        return true;
                }
                return false;
            }
        }

        #endregion Variables - Property


        #region Start & Destroy

        /// <summary>
        /// Reads the select controller, toggle controller and canvas group from this GameObject,
        /// overwriting any inspector assignment. Each field becomes null if its component is
        /// absent.
        /// </summary>
        public override void AutoGetComponents() {
            SelectController = GetComponent<UIPopupSelectController>();
            ToggleController = GetComponent<UITogglePopupController>();
            CanvasGroup = GetComponent<CanvasGroup>();
        }

        #endregion Start & Destroy


        #region Manager

        /// <summary> 게임 시스템 이벤트 / 등록 </summary>
        protected override void RegisterGlobalEvent() {
            // The base registrations run first. Then the player-spawn event is hooked so the
            // select controller is cleared for each spawned character.
            base.RegisterGlobalEvent();
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
        }

        /// <summary> 게임 시스템 이벤트 / 등록해제 </summary>
        protected override void UnregisterGlobalEvent() {
            // Uses the same handler reference as RegisterGlobalEvent so that this call removes the
            // subscription made there.
            base.UnregisterGlobalEvent();
            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
        }

        /// <summary>
        /// The isCreatePlayer payload is ignored; every spawn event leads to the same reset.
        /// </summary>
        private void OnPlayerCharacterSpawned(bool isCreatePlayer) {
            CheckActivate();
        }

        /// <summary>
        /// Only clears the select controller; the popup slots and flags stay as they are when a
        /// player character spawns.
        /// </summary>
        private void CheckActivate() {
            SelectController.Clear();
        }

        private void ActivatePopup() {
            _isOpenPopup = true;
        }

        private void DeactivatePopup() {
            _isOpenPopup = false;
        }

        #endregion Manager


        #region UI Proc

        /// <summary>
        /// Clears the open, lock, spawn-block and dialogue flags. IsLockCancelPopup,
        /// IsMovingInputUI and all popup slots are left untouched, so popups that are still up stay
        /// referenced.
        /// </summary>
        public void ResetValues() {
            IsOpenPopup = false;
            IsLockPopup = false;
            BlockSpawnPopup = false;
            IsOpenDialoguePopup = false;
        }

        /// <summary>
        /// Returns the topmost popup in a fixed priority: second window, first window, center,
        /// right, then left. Toggle, mini, dialogue, tutorial, pause and unclosable popups are
        /// never returned, so when only those are open the result is null.
        /// </summary>
        public UIPopup GetLastOpenPopup() {
            if (WindowSecondPopup != null) {
                return WindowSecondPopup;
            }
            if (WindowFirstPopup != null) {
                return WindowFirstPopup;
            }
            if (CenterPopup != null) {
                return CenterPopup;
            }
            if (RightPopup != null) {
                return RightPopup;
            }
            if (LeftPopup != null) {
                return LeftPopup;
            }
            return null;
        }

        /// <summary>
        /// Per-frame driver that runs in this order: shortcut buttons, then the LogicUpdate of each
        /// filled slot, then cancel and pause handling, and finally the select controller, which
        /// therefore runs after any close done in this frame.
        /// </summary>
        public void LogicUpdate() {
            UpdatePopupButtons();

            if (TogglePopup != null) {
                TogglePopup.LogicUpdate();
            }

            if (CenterPopup != null) {
                CenterPopup.LogicUpdate();
            }

            if (LeftPopup != null) {
                LeftPopup.LogicUpdate();
            }

            if (RightPopup != null) {
                RightPopup.LogicUpdate();
            }

            if (MiniPopup != null) {
                MiniPopup.LogicUpdate();
            }

            if (DialoguePopup != null) {
                DialoguePopup.LogicUpdate();
            }

            if (TutorialPopup != null) {
                TutorialPopup.LogicUpdate();
            }

            if (WindowFirstPopup != null) {
                WindowFirstPopup.LogicUpdate();
            }

            if (WindowSecondPopup != null) {
                WindowSecondPopup.LogicUpdate();
            }

            if (UnclosablePopup != null) {
                UnclosablePopup.LogicUpdate();
            }

            if (PausePopup != null) {
                PausePopup.LogicUpdate();
            }

            // Example: with no lock and no unclosable popup, releasing cancel makes
            // TryCloseAllPopups true and TryPausePopups false, so CloseAllPopups runs. Releasing
            // pause with UsePausePopup on makes both true; then IsOpenPopup false spawns the pause
            // popup, and IsOpenPopup true closes popups instead.
            if (TryCloseAllPopups()) {
                BeldeRen.Log.Info(LogTags.UI_Popup, "취소 입력키를 눌러 팝업을 닫습니다.");
                if (TryPausePopups()) {
                    if (!IsOpenPopup) {
                        SpawnPausePopup();
                    }
                    else {
                        CloseAllPopups();
                    }
                }
                else {
                    CloseAllPopups();
                }
            }

            SelectController.LogicUpdate();
        }

        /// <summary>
        /// Reads the shortcut buttons only when no dialogue, lock or spawn block is active. Because
        /// of the else-if chain, at most one popup opens per frame, with skill ahead of item ahead
        /// of inventory if several buttons go down in the same frame.
        /// </summary>
        private void UpdatePopupButtons() {
            if (IsOpenDialoguePopup) {
                return;
            }

            if (IsLockPopup) {
                return;
            }

            if (BlockSpawnPopup) {
                return;
            }

            if (Singleton<TSInputManager>.Instance.PopupSkillButton.CheckState(ButtonStates.ButtonDown)) {
                OpenPopup(UIPopupNames.CharacterSkill);
            }
            else if (Singleton<TSInputManager>.Instance.PopupItemButton.CheckState(ButtonStates.ButtonDown)) {
                OpenPopup(UIPopupNames.CharacterItem);
            }
            else if (Singleton<TSInputManager>.Instance.PopupInventoryButton.CheckState(ButtonStates.ButtonDown)) {
                OpenPopup(UIPopupNames.Inventory);
            }
        }

        /// <summary>
        /// Nothing happens until the UI manager has a HUD player character. After that, the request
        /// goes to the toggle controller, with onDepsawn passed on unchanged; the call is skipped
        /// if that component is missing.
        /// </summary>
        public void OpenPopup(UIPopupNames popupName, UnityAction<bool> onDepsawn = null) {
            if (IsValidHUDCharacter()) {
                ToggleController?.SpawnPopupPlayerInput(popupName, onDepsawn);
            }
        }

        /// <summary>
        /// True on the frame cancel or pause is released (ButtonUp), provided IsLockPopup is off
        /// and the unclosable slot is empty. An open unclosable popup therefore swallows both
        /// buttons.
        /// </summary>
        private bool TryCloseAllPopups() {
            if (!IsLockPopup) {
                if (Singleton<TSInputManager>.Instance.UICancelButton.CheckState(ButtonStates.ButtonUp) ||
                   Singleton<TSInputManager>.Instance.UIPauseButton.CheckState(ButtonStates.ButtonUp)) {
                    if (UnclosablePopupName == UIPopupNames.None) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checked only after TryCloseAllPopups has returned true. It is true only for the pause
        /// button, with UsePausePopup on and no unclosable popup.
        /// </summary>
        private bool TryPausePopups() {
            if (Singleton<TSInputManager>.Instance.UIPauseButton.CheckState(ButtonStates.ButtonUp) && UsePausePopup && UnclosablePopupName == UIPopupNames.None) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Closes popups one layer per call, so repeated cancel presses remove them step by step,
        /// and a cursor that is not Normal is reset first and uses up the call. Example: with the
        /// second window, center and right open, one call closes the second window and returns;
        /// once its close handler has emptied the slot, the next call finds no window and closes
        /// center and right together.
        /// </summary>
        public void CloseAllPopups() {
            var cursorState = Singleton<CursorManager>.Instance.CursorState;
            if (cursorState != CursorStates.Normal) {
                Singleton<CursorManager>.Instance.SetCursor(CursorStates.Normal);
                return;
            }

            // The mini popup is closed before the IsLockCancelPopup check, so it goes even when
            // the rest is protected from cancel. It is also closed on calls that later return at a
            // window layer.
            MiniPopup?.CloseWithFailure();
            MiniPopup = null;

            if (IsLockCancelPopup) {
                return;
            }

            // A window layer is closed on its own and the method returns, leaving the flags and
            // the other slots unchanged. CancelWindowSecondPopup does not null the slot; that is
            // left to the OnClose handler registered at spawn.
            if (WindowSecondPopup != null) {
                CancelWindowSecondPopup();
                return;
            }

            if (WindowFirstPopup != null) {
                CancelWindowFirstPopup();
                return;
            }

            // Each popup is closed before its slot is nulled below, and the slots are cleared here
            // whether or not the OnClose handlers have already done it. The mini popup was handled
            // above, and the unclosable popup is not closed by this method.
            TogglePopup?.CloseWithFailure();
            CenterPopup?.CloseWithFailure();
            LeftPopup?.CloseWithFailure();
            RightPopup?.CloseWithFailure();

            DialoguePopup?.CloseWithFailure();
            TutorialPopup?.CloseWithFailure();

            TogglePopup = null;
            CenterPopup = null;
            LeftPopup = null;
            RightPopup = null;
            DialoguePopup = null;
            TutorialPopup = null;

            // Despawning the pause popup also lifts BlockSpawnPopup, which the flag resets below
            // would otherwise leave set.
            if (PausePopup != null) {
                DespawnPausePopup();
            }

            IsOpenPopup = false;
            IsLockPopup = false;
            IsLockCancelPopup = false;

            // Details are cleared and GAME_POPUP_CLOSE is sent only on a full close, never on the
            // early returns above.
            XStaticBehaiour<UIManager>.Instance.DetailsManager.Clear();
            GlobalEvent.Send(GlobalEventType.GAME_POPUP_CLOSE);
        }


        /// <summary>
        /// 여는 팝업 창이 있을 경우 메인 팝업을 열지 않는다.
        /// </summary>
        public bool CheckForMainOpenPopups(bool showLog = false) {
            // Both branches test the same slots in the same order: second window, first window,
            // center, left, right, dialogue, unclosable. showLog only adds a log line naming the
            // first popup found; toggle, mini, tutorial and pause popups never make the result
            // true.
            if (showLog) {
                if (WindowSecondPopup != null) {
                    Log.Info(LogTags.UI_Popup, "팝업이 열려 있습니다. {0}", WindowSecondPopup.GetHierarchyName());
                    return true;
                }

                if (WindowFirstPopup != null) {
                    Log.Info(LogTags.UI_Popup, "팝업이 열려 있습니다. {0}", WindowFirstPopup.GetHierarchyName());
                    return true;
                }

                if (CenterPopup != null) {
                    Log.Info(LogTags.UI_Popup, "팝업이 열려 있습니다. {0}", CenterPopup.GetHierarchyName());
                    return true;
                }

                if (LeftPopup != null) {
                    Log.Info(LogTags.UI_Popup, "팝업이 열려 있습니다. {0}", LeftPopup.GetHierarchyName());
                    return true;
                }

                if (RightPopup != null) {
                    Log.Info(LogTags.UI_Popup, "팝업이 열려 있습니다. {0}", RightPopup.GetHierarchyName());
                    return true;
                }

                if (DialoguePopup != null) {
                    Log.Info(LogTags.UI_Popup, "팝업이 열려 있습니다. {0}", DialoguePopup.GetHierarchyName());
                    return true;
                }

                if (UnclosablePopup != null) {
                    Log.Info(LogTags.UI_Popup, "팝업이 열려 있습니다. {0}", UnclosablePopup.GetHierarchyName());
                    return true;
                }
            }
            else {
                if (WindowSecondPopup != null) {
                    return true;
                }

                if (WindowFirstPopup != null) {
                    return true;
                }

                if (CenterPopup != null) {
                    return true;
                }

                if (LeftPopup != null) {
                    return true;
                }

                if (RightPopup != null) {
                    return true;
                }

                if (DialoguePopup != null) {
                    return true;
                }

                if (UnclosablePopup != null) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes the second window without nulling WindowSecondPopup, which is emptied later by
        /// OnCloseWindowSecondPopup. The slot must be filled, which CloseAllPopups checks before
        /// calling.
        /// </summary>
        public void CancelWindowSecondPopup() {
            WindowSecondPopup.CloseWithFailure();
        }

        /// <summary>
        /// Same as the second-window cancel, but it also lifts IsLockPopup; BlockSpawnPopup is left
        /// as it is.
        /// </summary>
        public void CancelWindowFirstPopup() {
            WindowFirstPopup.CloseWithFailure();
            IsLockPopup = false;
        }

        /// <summary>
        /// Each Despawn call does nothing on an empty slot, so any mix of open popups is handled.
        /// Mini, dialogue, tutorial, pause and unclosable popups stay open.
        /// </summary>
        public void CancelAllPopup() {
            // 팝업창들을 모두 파기합니다.
            // 윈도우창
            DespawnWindowSecondPopup();

            // 윈도우창
            DespawnWindowFirstPopup();

            // 오른쪽 팝업
            DespawnRightPopup();

            // 왼창 팝업
            DespawnLeftPopup();

            // 중앙 팝업
            DespawnCenterPopup();

            // 상단 팝업
            DespawnTogglePopup();
        }

        /// <summary>
        /// The unblock is deferred to the end of the frame, so input read later in the current
        /// frame still finds character input blocked.
        /// </summary>
        public void WaitUnlockCharacterInput() {
            StartXCoroutine(ProcessUnblockInput());
        }

        private IEnumerator ProcessUnblockInput() {
            yield return new WaitForEndOfFrame();

            Singleton<GameSetting>.Instance.Input.UnblockCharacterInput();
        }
        #endregion /UI Proc

        #region HUD Spawn

        /// <summary>
        /// 적용되는 HUD 상태나 플레이어 캐릭터 일 때만 적용되도록 제한
        /// </summary>
        private bool IsValidHUDCharacter() {
            // Gate for OpenPopup: shortcut popups open only while the UI manager has a HUD player
            // character.
            return XStaticBehaiour<UIManager>.Instance.HUDPlayerCharacter != null;
        }

        // 인게임

        /// <summary>
        /// 인벤토리 팝업을 오른쪽에 여는지
        /// </summary>
        public void SwitchInventoryPopup() {
            // Details, the center popup and both windows are cleared before the right slot is
            // toggled. An empty right slot spawns Inventory, and an Inventory already there is
            // closed. Any other right popup is despawned first, because SpawnRightPopup refuses a
            // filled slot, and then Inventory is spawned; left and mini popups are not touched.
            XStaticBehaiour<UIManager>.Instance.DetailsManager.Clear();

            DespawnCenterPopup();

            DespawnWindowFirstPopup();
            DespawnWindowSecondPopup();

            switch (RightPopupName) {
                case UIPopupNames.None:
                    SpawnRightPopup(UIPopupNames.Inventory, null);
                    break;

                case UIPopupNames.Inventory:
                    DespawnRightPopup();
                    break;

                default:
                    DespawnRightPopup();
                    SpawnRightPopup(UIPopupNames.Inventory, null);
                    break;
            }
        }

        /// <summary>
        /// Clears every other panel so the skill popup stands alone in the center. Closing an
        /// already open skill popup also despawns the top toggle popup, and any other center popup
        /// is despawned and replaced by the skill popup.
        /// </summary>
        public void SwitchSkillPopup() {
            XStaticBehaiour<UIManager>.Instance.DetailsManager.Clear();

            DespawnLeftPopup();
            DespawnRightPopup();
            DespawnMiniPopup();

            DespawnWindowFirstPopup();
            DespawnWindowSecondPopup();

            switch (CenterPopupName) {
                case UIPopupNames.None:
                    SpawnCenterPopup(UIPopupNames.CharacterSkill, null);
                    break;

                case UIPopupNames.CharacterSkill:
                    DespawnCenterPopup();
                    DespawnTogglePopup();
                    break;

                default:
                    DespawnCenterPopup();
                    SpawnCenterPopup(UIPopupNames.CharacterSkill, null);
                    break;
            }
        }

        /// <summary>
        /// Same flow as SwitchSkillPopup but with CharacterItem, and it also clears the select
        /// controller. Closing the item popup leaves the toggle popup open and clears details a
        /// second time.
        /// </summary>
        public void SwitchItemPopup() {
            XStaticBehaiour<UIManager>.Instance.DetailsManager.Clear();
            SelectController.Clear();

            DespawnLeftPopup();
            DespawnRightPopup();
            DespawnMiniPopup();

            DespawnWindowFirstPopup();
            DespawnWindowSecondPopup();

            switch (CenterPopupName) {
                case UIPopupNames.None:
                    SpawnCenterPopup(UIPopupNames.CharacterItem, null);
                    break;

                case UIPopupNames.CharacterItem:
                    XStaticBehaiour<UIManager>.Instance.DetailsManager.Clear();
                    DespawnCenterPopup();
                    break;
                default:
                    DespawnCenterPopup();
                    SpawnCenterPopup(UIPopupNames.CharacterItem, null);
                    break;
            }
        }

        /// <summary>
        /// Parameterless form called from LogicUpdate; it goes through the generic wrapper with
        /// UIPausePopup and no callback and discards the result.
        /// </summary>
        public void SpawnPausePopup() {
            SpawnPausePopup<UIPausePopup>();
        }

        #region 팝업(Spawn)

        /// <summary>
        /// Searches only the left, right and mini slots, in that order, and returns the first popup
        /// whose name matches. A popup with that name in any other slot gives null.
        /// </summary>
        public UIPopup GetPopup(UIPopupNames popupName) {
            if (LeftPopup != null && LeftPopup.Name == popupName) {
                return LeftPopup;
            }

            if (RightPopup != null && RightPopup.Name == popupName) {
                return RightPopup;
            }

            if (MiniPopup != null && MiniPopup.Name == popupName) {
                return MiniPopup;
            }

            return null;
        }

        /// <summary> 상단 토글 팝업 생성 / 생성할 팝업창 이름을 인수로 제공 </summary>
        public void SpawnTogglePopup(UIPopupNames popupName, UnityAction<bool> despawnCallback) {
            // 팝업창 이미 생성되어있는지
            if (TogglePopup != null) {
                // 상단 캐릭터 토글 팝업으로 보여줄 캐릭터 메뉴 설정
                if (TogglePopup is UICharacterTogglePopup toggleCharacterPopup) {
                    // RefreshType is applied only when the toggle popup is a
                    // UICharacterTogglePopup; any other popup type is just opened again.
                    toggleCharacterPopup.RefreshType(popupName);
                }

                // Reusing the existing popup means despawnCallback is not registered on this path;
                // only the callbacks registered when the popup was first spawned stay attached.
                TogglePopup.Open();
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 상단 토글 팝업을 갱신합니다. {0}", TogglePopup.GetHierarchyName());
            }
            else {
                // The prefab is always CharacterToggle; popupName only selects which menu
                // RefreshType shows.
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(UIPopupNames.CharacterToggle);

                if (spawnPopup != null) {
                    TogglePopup = spawnPopup;
                    TogglePopup.RegisterCloseCallback(despawnCallback);
                    TogglePopup.RegisterCloseCallback(OnCloseTogglePopup);

                    if (TogglePopup is UICharacterTogglePopup toggleCharacterPopup) {
                        toggleCharacterPopup.RefreshType(popupName);
                    }

                    TogglePopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 상단 토글 팝업을 생성합니다. {0}", TogglePopup.GetHierarchyName());
                }
            }

            // Sent on both paths, including when SpawnPopup returned null and no toggle popup
            // exists.
            GlobalEvent.Send(GlobalEventType.GAME_POPUP_OPEN);
        }

        /// <summary>
        /// Opens the toggle bar with Inventory selected, then the popup in the left slot. If the
        /// left slot is already filled, that popup is returned and gets the NPC registration when
        /// it is a UINPCPopup. Focus is adjusted one frame later.
        /// </summary>
        public void CallNPCSpawnPopup(UIPopupNames popupName, NPCNames npcName, UnityAction<bool> despawnCallback) {
            SpawnTogglePopup(UIPopupNames.Inventory, null);

            UIPopup uiPopup = SpawnLeftPopup(popupName, despawnCallback);
            if (uiPopup != null) {
                if (uiPopup is UINPCPopup npcPopup) {
                    npcPopup.RegsiterNPC(npcName);

                    CoroutineNextFrame(WaitInitActivate);
                }
            }
        }

        /// <summary>
        /// Same as the NPC path but without NPC registration; the next-frame focus step runs for
        /// whatever popup the left slot returns.
        /// </summary>
        public void CallInteractionSpawnPopup(UIPopupNames popupName, UnityAction<bool> despawnCallback) {
            SpawnTogglePopup(UIPopupNames.Inventory, null);

            UIPopup uiPopup = SpawnLeftPopup(popupName, despawnCallback);
            if (uiPopup != null) {
                CoroutineNextFrame(WaitInitActivate);
            }
        }

        /// <summary>
        /// With a joystick, focus moves from the right popup to the left one. Both RightPopup and
        /// LeftPopup are dereferenced here, so both must be set when this runs with a joystick.
        /// </summary>
        private void WaitInitActivate() {
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick) {
                RightPopup.Deactivate();
                LeftPopup.Activate();
            }
        }

        /// <summary> 가운데 창 팝업 생성 / Scene Hierarchy에 생성 / 생성할 팝업창 이름을 인수로 제공 </summary>
        public UIPopup SpawnCenterPopup(UIPopupNames popupName, UnityAction<bool> despawnCallback) {
            // A filled slot is not replaced: the call logs a warning and returns the current
            // center popup. The caller's callback is registered before OnCloseCenterPopup, and
            // GAME_POPUP_OPEN is sent only after a successful spawn.
            if (CenterPopup == null) {
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(popupName);
                if (spawnPopup != null) {
                    CenterPopup = spawnPopup;
                    CenterPopup.RegisterCloseCallback(despawnCallback);
                    CenterPopup.RegisterCloseCallback(OnCloseCenterPopup);

                    CenterPopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 가운데 팝업을 생성합니다. {0}", CenterPopup.GetHierarchyName());
                    GlobalEvent.Send(GlobalEventType.GAME_POPUP_OPEN);
                }
            }
            else {
                Log.Warning(LogTags.UI_Popup, "[Popup-Manager] 가운데 팝업을 생성할 수 없습니다. 이미 생성되어있습니다. {0}", CenterPopup.GetHierarchyName());
            }
            return CenterPopup;
        }

        /// <summary> 왼쪽 창 팝업 생성 / Scene Hierarchy에 생성 / 생성할 팝업창 이름을 인수로 제공 </summary>
        public UIPopup SpawnLeftPopup(UIPopupNames popupName, UnityAction<bool> despawnCallback) {
            // Same refuse-if-filled rule as the center slot. The existing left popup is returned,
            // which CallNPCSpawnPopup and CallInteractionSpawnPopup rely on.
            if (LeftPopup == null) {
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(popupName);
                if (spawnPopup != null) {
                    LeftPopup = spawnPopup;
                    LeftPopup.RegisterCloseCallback(despawnCallback);
                    LeftPopup.RegisterCloseCallback(OnCloseLeftPopup);

                    LeftPopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 왼쪽 팝업을 생성합니다. {0}", LeftPopup.GetHierarchyName());
                    GlobalEvent.Send(GlobalEventType.GAME_POPUP_OPEN);
                }
            }
            else {
                Log.Warning(LogTags.UI_Popup, "[Popup-Manager] 왼쪽 팝업을 생성할 수 없습니다. 이미 생성되어있습니다. {0}", LeftPopup.GetHierarchyName());
            }

            return LeftPopup;
        }

        /// <summary> 오른쪽 창 팝업 생성 / Scene Hierarchy에 생성 / 생성할 팝업창 이름을 인수로 제공 </summary>
        public UIPopup SpawnRightPopup(UIPopupNames popupName, UnityAction<bool> despawnCallback) {
            // Same refuse-if-filled rule, which is why SwitchInventoryPopup despawns a
            // non-inventory right popup before calling this.
            if (RightPopup == null) {
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(popupName);
                if (spawnPopup != null) {
                    RightPopup = spawnPopup;
                    RightPopup.RegisterCloseCallback(despawnCallback);
                    RightPopup.RegisterCloseCallback(OnCloseRightPopup);

                    RightPopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 오른쪽 팝업을 생성합니다. {0}", RightPopup.GetHierarchyName());
                    GlobalEvent.Send(GlobalEventType.GAME_POPUP_OPEN);
                }
            }
            else {
                Log.Warning(LogTags.UI_Popup, "[Popup-Manager] 오른쪽 팝업을 생성할 수 없습니다. 이미 생성되어있습니다. {0}", RightPopup.GetHierarchyName());
            }

            return RightPopup;
        }

        /// <summary> 미니 창 팝업 생성 / Scene Hierarchy에 생성 / 생성할 팝업창 이름을 인수로 제공 </summary>
        public UIPopup SpawnMiniPopup(UIPopupNames popupName, UnityAction<bool> despawnCallback) {
            // Refuses a filled slot. Unlike the center, left and right slots, no GAME_POPUP_OPEN
            // is sent for the mini popup.
            if (MiniPopup == null) {
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(popupName);
                if (spawnPopup != null) {
                    this.MiniPopup = spawnPopup;
                    this.MiniPopup.RegisterCloseCallback(despawnCallback);
                    this.MiniPopup.RegisterCloseCallback(OnCloseMiniPopup);

                    this.MiniPopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 작은 팝업을 생성합니다. {0}", MiniPopup.GetHierarchyName());
                }
            }
            else {
                Log.Warning(LogTags.UI_Popup, "[Popup-Manager] 작은 팝업을 생성할 수 없습니다. 이미 생성되어있습니다. {0}", MiniPopup.GetHierarchyName());
            }
            return MiniPopup;
        }

        /// <summary> 다이얼로그 팝업 생성 / Scene Hierarchy에 생성 / 생성할 팝업창 이름을 인수로 제공 </summary>
        public UIPopup SpawnDialoguePopup(UIPopupNames popupName, UnityAction<bool> despawnCallback) {
            // Refuses a filled slot and sends no open event. IsOpenDialoguePopup is not set here,
            // so blocking the shortcuts during dialogue depends on callers.
            if (DialoguePopup == null) {
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(popupName);
                if (spawnPopup != null) {
                    DialoguePopup = spawnPopup;
                    DialoguePopup.RegisterCloseCallback(despawnCallback);
                    DialoguePopup.RegisterCloseCallback(OnCloseDialoguePopup);

                    DialoguePopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 다이얼로그 팝업을 생성합니다. {0}", DialoguePopup.GetHierarchyName());
                }
            }
            else {
                Log.Warning(LogTags.UI_Popup, "[Popup-Manager] [Manager] 다이얼로그 팝업을 생성할 수 없습니다. 이미 생성되어있습니다. {0}", DialoguePopup.GetHierarchyName());
            }
            return DialoguePopup;
        }

        /// <summary> 튜토리얼 팝업 생성 / Scene Hierarchy에 생성 / 생성할 팝업창 이름을 인수로 제공 </summary>
        public UIPopup SpawnTutorialPopup(UIPopupNames popupName, UnityAction<bool> despawnCallback) {
            // An existing tutorial popup is despawned first, so this slot is replaced rather than
            // refused. No open event is sent.
            if (TutorialPopup != null) {
                DespawnTutorialPopup();
            }

            if (TutorialPopup == null) {
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(popupName);
                if (spawnPopup != null) {
                    TutorialPopup = spawnPopup;
                    TutorialPopup.RegisterCloseCallback(despawnCallback);
                    TutorialPopup.RegisterCloseCallback(OnCloseTutorialPopup);

                    TutorialPopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 튜토리얼 팝업을 생성합니다. {0}", TutorialPopup.GetHierarchyName());
                }
            }
            else {
                Log.Warning(LogTags.UI_Popup, "[Popup-Manager] 튜토리얼 팝업을 생성할 수 없습니다. 이미 생성되어있습니다. {0}", TutorialPopup.GetHierarchyName());
            }

            return TutorialPopup;
        }

        /// <summary> 첫 번째 윈도우창 팝업  창 팝업 생성 / Scene Hierarchy에 생성 / 생성할 팝업창 이름을 인수로 제공 </summary>
        public UIPopup SpawnWindowFirstPopup(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            // Replaces the first window through DespawnWindowFirstPopup. Unlike
            // CancelWindowFirstPopup, that path does not change IsLockPopup, and no open event is
            // sent.
            if (WindowFirstPopup != null) {
                DespawnWindowFirstPopup();
            }

            if (WindowFirstPopup == null) {
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(popupName);
                if (spawnPopup != null) {
                    this.WindowFirstPopup = spawnPopup;
                    this.WindowFirstPopup.RegisterCloseCallback(despawnCallback);
                    this.WindowFirstPopup.RegisterCloseCallback(OnCloseWindowFirstPopup);

                    this.WindowFirstPopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 첫번째 윈도우 팝업을 생성합니다. {0}", WindowFirstPopup.GetHierarchyName());
                }
            }
            else {
                Log.Warning(LogTags.UI_Popup, "[Popup-Manager] 첫번째 윈도우 팝업을 생성할 수 없습니다. 이미 생성되어있습니다. {0}", WindowFirstPopup.GetHierarchyName());
            }
            return WindowFirstPopup;
        }

        /// <summary> 두 번째 윈도우창 팝업 창 팝업 생성 / Scene Hierarchy에 생성 / 생성할 팝업창 이름을 인수로 제공 </summary>
        public UIPopup SpawnWindowSecondPopup(UIPopupNames popupName, UnityAction<bool> despawnCallback) {
            // Replaces the second window in the same way. Its close handler,
            // OnCloseWindowSecondPopup, is what empties the slot after CancelWindowSecondPopup.
            if (WindowSecondPopup != null) {
                DespawnWindowSecondPopup();
            }

            if (WindowSecondPopup == null) {
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(popupName);
                if (spawnPopup != null) {
                    WindowSecondPopup = spawnPopup;
                    WindowSecondPopup.RegisterCloseCallback(despawnCallback);
                    WindowSecondPopup.RegisterCloseCallback(OnCloseWindowSecondPopup);

                    WindowSecondPopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 두번째 윈도우 팝업을 생성합니다. {0}", WindowSecondPopup.GetHierarchyName());
                }
            }
            else {
                Log.Warning(LogTags.UI_Popup, "[Popup-Manager] 두번째 윈도우 팝업을 생성할 수 없습니다. 이미 생성되어있습니다. {0}", WindowSecondPopup.GetHierarchyName());
            }
            return WindowSecondPopup;
        }

        /// <summary> 일시정지 창 팝업 생성 / Scene Hierarchy에 생성 </summary>
        public UIPopup SpawnPausePopup(UnityAction<bool> despawnCallback) {
            // Refuses when a pause popup is already open. On success, BlockSpawnPopup is set
            // before opening so the shortcut buttons stop at once; DespawnPausePopup lifts it
            // again. The close handler is OnCloseSettingPopup.
            if (PausePopup == null) {
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(UIPopupNames.Pause);
                if (spawnPopup != null) {
                    BlockSpawnPopup = true;

                    PausePopup = spawnPopup;
                    PausePopup.RegisterCloseCallback(despawnCallback);
                    PausePopup.RegisterCloseCallback(OnCloseSettingPopup);

                    PausePopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 셋팅 팝업을 생성합니다. {0}", PausePopup.GetHierarchyName());
                    GlobalEvent.Send(GlobalEventType.GAME_POPUP_OPEN);
                }
            }
            else {
                Log.Warning(LogTags.UI_Popup, "[Popup-Manager] 셋팅 팝업을 생성할 수 없습니다. 이미 생성되어있습니다. {0}", PausePopup.GetHierarchyName());
            }
            return PausePopup;
        }

        /// <summary> 닫을 수 없는 팝업 생성 / Scene Hierarchy에 생성 / 생성할 팝업창 이름을 인수로 제공 </summary>
        public UIPopup SpawnUnclosablePopup(UIPopupNames popupName, UnityAction<bool> despawnCallback = null) {
            // Replaces any current unclosable popup. While this slot is filled, TryCloseAllPopups
            // and TryPausePopups both return false, so only code can close it.
            if (UnclosablePopup != null) {
                DespawnUnclosablePopup();
            }

            if (UnclosablePopup == null) {
                UIPopup spawnPopup = ResourcesManager.SpawnPopup(popupName);
                if (spawnPopup != null) {
                    // While this popup is open, cancel and the shortcuts are ignored. The lock is
                    // lifted in OnCloseUnclosablePopup unless the pause popup still holds it.
                    IsLockPopup = true;
                    BlockSpawnPopup = true;

                    UnclosablePopup = spawnPopup;
                    UnclosablePopup.RegisterCloseCallback(despawnCallback);
                    UnclosablePopup.RegisterCloseCallback(OnCloseUnclosablePopup);

                    UnclosablePopup.Open();

                    Log.Info(LogTags.UI_Popup, "[Popup-Manager] 닫을 수 없는 팝업을 생성합니다. {0}", UnclosablePopup.GetHierarchyName());
                    GlobalEvent.Send(GlobalEventType.GAME_POPUP_OPEN);
                }
            }
            else {
                Log.Warning(LogTags.UI_Popup, "[Popup-Manager] 닫을 수 없는 팝업을 생성할 수 없습니다. 이미 생성되어있습니다. {0}", UnclosablePopup.GetHierarchyName());
            }

            return UnclosablePopup;
        }

        #endregion  /팝업(Spawn)

        #region 팝업(Despawn)

        /// <summary> 상단 토글 팝업 파기 </summary>
        public void DespawnTogglePopup() {
            // Despawn methods close the popup themselves and null the slot; for toggle, center,
            // left and right they also reset the cursor and send GAME_POPUP_CLOSE. A call on an
            // empty slot does nothing, and no event is sent.
            if (TogglePopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 상단 토글 팝업을 삭제합니다. {0}", TogglePopup.GetHierarchyName());
                TogglePopup.CloseWithFailure();
                TogglePopup = null;

                Singleton<CursorManager>.Instance.SetCursor(CursorStates.Normal);
                GlobalEvent.Send(GlobalEventType.GAME_POPUP_CLOSE);
            }
        }

        /// <summary> 가운데 창 팝업 파기 / Scene Hierarchy에 파기 </summary>
        public void DespawnCenterPopup() {
            // After the center slot is emptied, TryAllClosePopup decides whether the open flag can
            // drop. It stays set while left, right, dialogue or either window is still open.
            if (CenterPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 가운데 팝업을 삭제합니다. {0}", CenterPopup.GetHierarchyName());
                CenterPopup.CloseWithFailure();
                CenterPopup = null;

                if (TryAllClosePopup()) {
                    IsOpenPopup = false;
                }

                Singleton<CursorManager>.Instance.SetCursor(CursorStates.Normal);
                GlobalEvent.Send(GlobalEventType.GAME_POPUP_CLOSE);
            }
        }

        /// <summary> 왼쪽 창 팝업 파기 / Scene Hierarchy에 파기 </summary>
        public void DespawnLeftPopup() {
            // Unlike the center despawn, this never clears IsOpenPopup, even when it empties the
            // last panel.
            if (LeftPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 왼쪽 팝업을 삭제합니다. {0}", LeftPopup.GetHierarchyName());
                LeftPopup.CloseWithFailure();
                LeftPopup = null;

                Singleton<CursorManager>.Instance.SetCursor(CursorStates.Normal);
                GlobalEvent.Send(GlobalEventType.GAME_POPUP_CLOSE);
            }
        }

        /// <summary> 오른쪽 창 팝업 파기 / Scene Hierarchy에 파기 </summary>
        public void DespawnRightPopup() {
            // Same as the left despawn: cursor reset and close event, but IsOpenPopup is left as
            // it is.
            if (RightPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 오른쪽 팝업을 삭제합니다. {0}", RightPopup.GetHierarchyName());
                RightPopup.CloseWithFailure();
                RightPopup = null;

                Singleton<CursorManager>.Instance.SetCursor(CursorStates.Normal);
                GlobalEvent.Send(GlobalEventType.GAME_POPUP_CLOSE);
            }
        }

        /// <summary> 미니 창 팝업 파기 / Scene Hierarchy에 파기 </summary>
        public void DespawnMiniPopup() {
            // Only closes the popup and empties the slot, with no cursor reset or close event.
            if (MiniPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 작은 팝업을 삭제합니다. {0}", MiniPopup.GetHierarchyName());
                MiniPopup.CloseWithFailure();
                MiniPopup = null;
            }
        }

        /// <summary> 튜토리얼 팝업 파기 / Scene Hierarchy에 파기 </summary>
        public void DespawnTutorialPopup() {
            // Only closes the popup and empties the slot; SpawnTutorialPopup calls this before
            // each replacement.
            if (TutorialPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 튜토리얼 팝업을 삭제합니다. {0}", TutorialPopup.GetHierarchyName());
                TutorialPopup.CloseWithFailure();
                TutorialPopup = null;
            }
        }

        /// <summary> 첫 번째 윈도우창 팝업 파기 / Scene Hierarchy에 파기 </summary>
        public void DespawnWindowFirstPopup() {
            // Closes the popup and empties the slot without lifting IsLockPopup, unlike
            // CancelWindowFirstPopup.
            if (WindowFirstPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 튜토리얼 팝업을 삭제합니다. {0}", WindowFirstPopup.GetHierarchyName());
                WindowFirstPopup.CloseWithFailure();
                WindowFirstPopup = null;
            }
        }

        /// <summary> 두 번째 윈도우창 팝업 파기 / Scene Hierarchy에 파기 </summary>
        public void DespawnWindowSecondPopup() {
            // Closes the popup and empties the slot, with no cursor reset or event.
            if (WindowSecondPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 튜토리얼 팝업을 삭제합니다. {0}", WindowSecondPopup.GetHierarchyName());
                WindowSecondPopup.CloseWithFailure();
                WindowSecondPopup = null;
            }
        }

        /// <summary> 일시정지 창 팝업 파기 / Scene Hierarchy에 파기 </summary>
        public void DespawnPausePopup() {
            // Besides emptying the slot, this lifts IsLockPopup and BlockSpawnPopup regardless of
            // what else is open.
            if (PausePopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 일시정지 팝업을 삭제합니다. {0}", PausePopup.GetHierarchyName());
                PausePopup.CloseWithFailure();
                PausePopup = null;

                IsLockPopup = false;
                BlockSpawnPopup = false;
            }
        }

        /// <summary> 닫을 수 없는 팝업 창 팝업 파기 / Scene Hierarchy에 파기 </summary>
        public void DespawnUnclosablePopup() {
            // Closes the popup and empties the slot. It does not touch the input locks itself.
            if (UnclosablePopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 튜토리얼 팝업을 삭제합니다. {0}", UnclosablePopup.GetHierarchyName());
                UnclosablePopup.CloseWithFailure();
                UnclosablePopup = null;
            }
        }

        #endregion /팝업(Despawn)

        #region 팝업(종료 처리)

        /// <summary>
        /// Closes nothing. Returns true only when the center, left, right, dialogue and both window
        /// slots are empty; toggle, mini, tutorial, pause and unclosable popups are ignored.
        /// </summary>
        public bool TryAllClosePopup() {
            if (CenterPopup != null) {
                return false;
            }

            if (LeftPopup != null) {
                return false;
            }

            if (RightPopup != null) {
                return false;
            }

            if (DialoguePopup != null) {
                return false;
            }

            if (WindowFirstPopup != null) {
                return false;
            }

            if (WindowSecondPopup != null) {
                return false;
            }

            return true;
        }

        /// <summary> 상단 토글 팝업창 창 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseTogglePopup(bool result) {
            // Close handlers registered at spawn ignore result and only empty their slot if it is
            // still filled. They do nothing after a Despawn or CloseAllPopups call has already
            // nulled the slot.
            if (TogglePopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 상단 토글 팝업을 등록해제합니다. {0}", TogglePopup.GetHierarchyName());
                TogglePopup = null;
            }
        }

        /// <summary> 가운데 창 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseCenterPopup(bool result) {
            // Only empties the slot; unlike DespawnCenterPopup it leaves IsOpenPopup, the cursor
            // and the events unchanged.
            if (CenterPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 가운데 팝업을 등록해제합니다. {0}", CenterPopup.GetHierarchyName());
                CenterPopup = null;
            }
        }

        /// <summary> 왼쪽 창 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseLeftPopup(bool result) {
            if (LeftPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 왼쪽 팝업을 등록해제합니다. {0}", LeftPopup.GetHierarchyName());
                LeftPopup = null;
            }
        }

        /// <summary> 오른쪽 창 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseRightPopup(bool result) {
            if (RightPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 오른쪽 팝업을 등록해제합니다. {0}", RightPopup.GetHierarchyName());
                RightPopup = null;
            }
        }

        /// <summary> 미니 창 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseMiniPopup(bool result) {
            if (MiniPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 미니 팝업을 등록해제합니다. {0}", MiniPopup.GetHierarchyName());
                MiniPopup = null;
            }
        }

        /// <summary> 다이얼로그 창 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseDialoguePopup(bool result) {
            if (DialoguePopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 다이얼로그 팝업을 등록해제합니다. {0}", DialoguePopup.GetHierarchyName());
                DialoguePopup = null;
            }
        }

        /// <summary>튜토리얼 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseTutorialPopup(bool result) {
            if (TutorialPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 튜토리얼 팝업을 등록해제합니다. {0}", TutorialPopup.GetHierarchyName());
                TutorialPopup = null;
            }
        }

        /// <summary> 첫 번재 윈도우창 팝업 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseWindowFirstPopup(bool result) {
            if (WindowFirstPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 윈도우 첫 번째 팝업을 등록해제합니다. {0}", WindowFirstPopup.GetHierarchyName());
                WindowFirstPopup = null;
            }
        }

        /// <summary> 두 번째 윈도우창 팝업 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseWindowSecondPopup(bool result) {
            if (WindowSecondPopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 윈도우 두 번째 팝업을 등록해제합니다. {0}", WindowSecondPopup.GetHierarchyName());
                WindowSecondPopup = null;
            }
        }

        /// <summary> 셋팅 팝업 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseSettingPopup(bool result) {
            // Empties the pause slot only. Unlike DespawnPausePopup, it leaves IsLockPopup and
            // BlockSpawnPopup unchanged.
            if (PausePopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 셋팅 팝업을 등록해제합니다. {0}", PausePopup.GetHierarchyName());
                PausePopup = null;
            }
        }

        /// <summary> 닫을 수 없는 팝업이 닫힐 때 등록된 이벤트 </summary>
        public void OnCloseUnclosablePopup(bool result) {
            // Empties the slot whatever result the popup closed with.
            if (UnclosablePopup != null) {
                Log.Info(LogTags.UI_Popup, "[Popup-Manager] 닫을 수 없는 팝업을 등록해제합니다. {0}", UnclosablePopup.GetHierarchyName());
                UnclosablePopup = null;

                // The input lock stays on only while the pause popup, which also holds it, is
                // still open.
                if (PausePopup == null) {
                    IsLockPopup = false;
                    BlockSpawnPopup = false;
                }
            }
        }


        #endregion /팝업(종료 처리)

        #endregion HUD Spawn
    }
}
