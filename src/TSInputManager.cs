/*
 * Reads input each frame from the first Rewired player and turns it into per-button state objects
 * and two movement vectors that other game code polls. Initialization fetches that player, hooks
 * controller add and remove events, and builds one TSInputButton per action, each handed three
 * methods of this class that only set that button's state. GetInputState copies four axes and
 * calls at most one trigger method per button. It then checks which controller type was used last,
 * hiding or showing the mouse cursor and broadcasting a change event when the type differs.
 * ProcessButtonStates is the separate step that ages the one-frame states, moving ButtonDown to
 * ButtonPressed and ButtonUp to Off. Nothing here reads input until Initialization has run while
 * Rewired's players are available.
 */
using UnityEngine;
using Rewired;
using BeldeRen;
using System.Collections.Generic;
using ObmeRix.UserInterface;

namespace ObmeRix {
    // InputManager 클래스의 목표는 Rewired 플러그인에 구현된 게임 컨트롤 목록을 읽고,
    // 해당 정보를 얻고자 하는 다른 게임 클래스에 정보를 전달하는 것입니다.

    public class TSInputManager : Singleton<TSInputManager> {
        /// <summary>
        /// The Rewired player whose input is read. It stays null until Initialization finds
        /// ReInput.players, and both GetInputState and GetElementMapsWithAction check it first, so
        /// calls made before then do nothing or return null.
        /// </summary>
        private Player _player;
        /// <summary>
        /// Every button built by Initialization, in construction order. GetInputState polls and
        /// GetKey searches in this order, and both controller event handlers refresh every entry.
        /// It is null until Initialization runs with Rewired players present.
        /// </summary>
        private List<TSInputButton> _buttonList;

        /// <summary>
        /// The controller type Rewired saw used last, as of the latest GetInputState. Only
        /// RefreshControllType changes it, so it holds the enum's default value until the first
        /// change is seen.
        /// </summary>
        public ControllerType CurrentControllerType { get; private set; }

        /// <summary>
        /// Overwritten in place on each GetInputState from the MoveHorizontal and MoveVertical
        /// axes. It is never reset, so it keeps its last reading when GetInputState is not called
        /// or no player exists.
        /// </summary>
        private Vector2 _primaryMovement = Vector2.zero;
        /// <summary>
        /// Vector2 is a struct, so this getter hands out a copy and callers cannot alter the stored
        /// reading through it.
        /// </summary>
        public Vector2 PrimaryMovement {
            get { return _primaryMovement; }
        }

        /// <summary>
        /// Filled from the UICursorHorizontal2 and UICursorVertical2 axes in the same GetInputState
        /// pass as the primary movement. It likewise keeps its last value between polls.
        /// </summary>
        private Vector2 _rightPadMovement = Vector2.zero;
        public Vector2 RightPadMovement {
            get { return _rightPadMovement; }
        }

        // 캐릭터(조이스틱, 키보드)의 입력 임계값
        public static Vector2 ThresholdCharacter = new Vector2(0.1f, 0.4f);
        // UI 커서(조이스틱, 키보드, 마우스)의 입력 임계값
        public static Vector2 ThresholdUI = new Vector2(0.1f, 0.1f);

        /// <summary>
        /// Each button property is assigned inside the list initializer in Initialization and is
        /// null before that. The handler methods below dereference these properties, so they must
        /// not run before Initialization has built the buttons.
        /// </summary>
        public TSInputButton JumpButton { get; protected set; }
        public TSInputButton InteractButton { get; protected set; }
        public TSInputButton OrderInteractButton { get; protected set; }
        public TSInputButton AttackButton { get; protected set; }
        public TSInputButton SubAttackButton { get; protected set; }
        public TSInputButton Cast1Button { get; protected set; }
        public TSInputButton Cast2Button { get; protected set; }
        public TSInputButton Cast3Button { get; protected set; }
        public TSInputButton Cast4Button { get; protected set; }
        public TSInputButton Potion1Button { get; protected set; }
        public TSInputButton PopupSkillButton { get; protected set; }
        public TSInputButton PopupInventoryButton { get; protected set; }
        public TSInputButton PopupItemButton { get; protected set; }
        /// <summary>
        /// The UI buttons are polled exactly like the gameplay ones. Some of their handler methods
        /// have shorter names, such as SubmitButtonDown or MoveUpButtonDown, but Initialization
        /// wires them to these properties.
        /// </summary>
        public TSInputButton UISubmitButton { get; protected set; }
        public TSInputButton UISubmit2Button { get; protected set; }
        public TSInputButton UISubmitClickButton { get; protected set; }
        public TSInputButton UIMoveUpButton { get; protected set; }
        public TSInputButton UIMoveDownButton { get; protected set; }
        public TSInputButton UIMoveLeftButton { get; protected set; }
        public TSInputButton UIMoveRightButton { get; protected set; }
        public TSInputButton UICancelButton { get; protected set; }
        public TSInputButton ControlButton { get; protected set; }
        public TSInputButton AlternativeButton { get; protected set; }
        public TSInputButton ShiftButton { get; protected set; }
        public TSInputButton UIHighPreviousButton { get; protected set; }
        public TSInputButton UIHighNextButton { get; protected set; }
        public TSInputButton UILowPreviousButton { get; protected set; }
        public TSInputButton UILowNextButton { get; protected set; }
        public TSInputButton SpawnUICursorButton { get; protected set; }
        public TSInputButton SettingButton { get; protected set; }
        /// <summary>
        /// EquipButton, UseButton and DiscardButton are built with null for all three handlers, so
        /// no method in this class ever sets their state.
        /// </summary>
        public TSInputButton EquipButton { get; protected set; }
        public TSInputButton UseButton { get; protected set; }
        public TSInputButton DiscardButton { get; protected set; }
        public TSInputButton RangeButton { get; protected set; }
        public TSInputButton ComparisonButton { get; protected set; }
        public TSInputButton SortingButton { get; protected set; }
        public TSInputButton OpenBookButton { get; protected set; }
        public TSInputButton ResetSkillButton { get; protected set; }
        public TSInputButton ResetAllSkillButton { get; protected set; }
        public TSInputButton KeyBindingButton { get; protected set; }
        public TSInputButton WorldDifficultyButton { get; protected set; }
        public TSInputButton UIDepthUpButton { get; protected set; }
        public TSInputButton UIDepthDownButton { get; protected set; }
        public TSInputButton UIPauseButton { get; protected set; }

        /// <summary>
        /// Sets up everything the per-frame methods need. When ReInput.players is null it does
        /// nothing, leaving _player, _buttonList and every button property null.
        /// </summary>
        public void Initialization() {
            if (ReInput.players != null) {
                // Index 0 is the first player Rewired defines; only that player's input is read by
                // this class.
                _player = ReInput.players.GetPlayer(0);
                // Both handlers loop over _buttonList and call SetupKeys on each entry whenever a
                // controller is assigned to or removed from this player.
                _player.controllers.ControllerAddedEvent += OnControllerAdded;
                _player.controllers.ControllerRemovedEvent += OnControllerRemoved;

                // Only logs the controllers that are present at this point; it changes no state.
                SetupController();

                // Each entry is an assignment in parentheses, so one expression both sets the
                // public property and adds the same object to the list. GetInputState passes each
                // button's ButtonID to Rewired as an action name, and GetKey compares it with
                // ActionNames text, so the ids must match both. The string is followed by this
                // class's Down, Pressed and Up methods for that button, and list order decides
                // polling order.
                _buttonList = new List<TSInputButton> {
                    (JumpButton = new TSInputButton(
                        "Jump",
                        JumpButtonDown,
                        JumpButtonPressed,
                        JumpButtonUp)),
                    (AttackButton = new TSInputButton(
                        "Attack",
                        AttackButtonDown,
                        AttackButtonPressed,
                        AttackButtonUp)),
                    (SubAttackButton = new TSInputButton(
                        "SubAttack",
                        SubAttackButtonDown,
                        SubAttackButtonPressed,
                        SubAttackButtonUp)),
                    (Cast1Button = new TSInputButton(
                        "Cast1",
                        Cast1ButtonDown,
                        Cast1ButtonPressed,
                        Cast1ButtonUp)),
                    (Cast2Button = new TSInputButton(
                        "Cast2",
                        Cast2ButtonDown,
                        Cast2ButtonPressed,
                        Cast2ButtonUp)),
                    (Cast3Button = new TSInputButton(
                        "Cast3",
                        Cast3ButtonDown,
                        Cast3ButtonPressed,
                        Cast3ButtonUp)),
                    (Cast4Button = new TSInputButton(
                        "Cast4",
                        Cast4ButtonDown,
                        Cast4ButtonPressed,
                        Cast4ButtonUp)),
                    (Potion1Button = new TSInputButton(
                        "Potion1",
                        Potion1ButtonDown,
                        Potion1ButtonPressed,
                        Potion1ButtonUp)),
                    (InteractButton = new TSInputButton(
                        "Interact",
                        InteractButtonDown,
                        InteractButtonPressed,
                        InteractButtonUp)),
                    (OrderInteractButton = new TSInputButton(
                        "OrderInteract",
                        OrderInteractButtonDown,
                        OrderInteractButtonPressed,
                        OrderInteractButtonUp)),
                    (PopupSkillButton = new TSInputButton(
                        "PopupSkill",
                        PopupSkillButtonDown,
                        PopupSkillButtonPressed,
                        PopupSkillButtonUp)),

                    (PopupInventoryButton = new TSInputButton(
                        "PopupInventory",
                        PopupInventoryButtonDown,
                        PopupInventoryButtonPressed,
                        PopupInventoryButtonUp)),

                    (PopupItemButton = new TSInputButton(
                        "PopupItem",
                        PopupItemButtonDown,
                        PopupItemButtonPressed,
                        PopupItemButtonUp)),

                    (UISubmitButton = new TSInputButton(
                        "UISubmit",
                        SubmitButtonDown,
                        SubmitButtonPressed,
                        SubmitButtonUp)),
                    (UISubmit2Button = new TSInputButton(
                        "UISubmit2",
                        Submit2ButtonDown,
                        Submit2ButtonPressed,
                        Submit2ButtonUp)),
                    (UISubmitClickButton = new TSInputButton(
                        "UISubmitClick",
                        SubmitClickButtonDown,
                        SubmitClickButtonPressed,
                        SubmitClickButtonUp)),
                    (UIMoveUpButton = new TSInputButton(
                        "UIMoveUp",
                        MoveUpButtonDown,
                        MoveUpButtonPressed,
                        MoveUpButtonUp)),

                    (UIMoveDownButton = new TSInputButton(
                        "UIMoveDown",
                        MoveDownButtonDown,
                        MoveDownButtonPressed,
                        MoveDownButtonUp)),

                    (UIMoveLeftButton = new TSInputButton(
                        "UIMoveLeft",
                        MoveLeftButtonDown,
                        MoveLeftButtonPressed,
                        MoveLeftButtonUp)),

                    (UIMoveRightButton = new TSInputButton(
                        "UIMoveRight",
                        MoveRightButtonDown,
                        MoveRightButtonPressed,
                        MoveRightButtonUp)),
                    (UICancelButton = new TSInputButton(
                        "UICancel",
                        CancelButtonDown,
                        CancelButtonPressed,
                        CancelButtonUp)),
                    (ControlButton = new TSInputButton(
                        "Control",
                        ControlButtonDown,
                        ControlButtonPressed,
                        ControlButtonUp)),
                    (AlternativeButton = new TSInputButton(
                        "Alternative",
                        AlternativeButtonDown,
                        AlternativeButtonPressed,
                        AlternativeButtonUp)),
                    (ShiftButton = new TSInputButton(
                        "Shift",
                        ShiftButtonDown,
                        ShiftButtonPressed,
                        ShiftButtonUp)),
                    (UIHighPreviousButton = new TSInputButton(
                        "UIHighPrevious",
                        UIHighPreviousButtonDown,
                        UIHighPreviousButtonPressed,
                        UIHighPreviousButtonUp)),
                    (UIHighNextButton = new TSInputButton(
                        "UIHighNext",
                        UIHighNextButtonDown,
                        UIHighNextButtonPressed,
                        UIHighNextButtonUp)),
                    (UILowPreviousButton = new TSInputButton(
                        "UILowPrevious",
                        UILowPreviousButtonDown,
                        UILowPreviousButtonPressed,
                        UILowPreviousButtonUp)),
                    (UILowNextButton = new TSInputButton(
                        "UILowNext",
                        UILowNextButtonDown,
                        UILowNextButtonPressed,
                        UILowNextButtonUp)),
                    (SpawnUICursorButton = new TSInputButton(
                        "SpawnUICursor",
                        SpawnUICursorButtonDown,
                        SpawnUICursorButtonPressed,
                        SpawnUICursorButtonUp)),
                    (SettingButton = new TSInputButton(
                        "Setting",
                        SettingButtonDown,
                        SettingButtonPressed,
                        SettingButtonUp)),

                    (EquipButton = new TSInputButton(
                        "Equip", null, null, null)),

                    (UseButton = new TSInputButton(
                        "Use", null, null, null)),

                    (DiscardButton = new TSInputButton(
                        "Discard", null, null, null)),

                    (RangeButton = new TSInputButton(
                        "Range",
                        RangeButtonDown,
                        RangeButtonPressed,
                        RangeButtonUp)),

                    (ComparisonButton = new TSInputButton(
                        "Comparison",
                        ComparisonButtonDown,
                        ComparisonButtonPressed,
                        ComparisonButtonUp)),

                    (SortingButton = new TSInputButton(
                        "Sorting",
                        SortingButtonDown,
                        SortingButtonPressed,
                        SortingButtonUp)),

                    (OpenBookButton = new TSInputButton(
                        "OpenBook",
                        OpenBookButtonDown,
                        OpenBookButtonPressed,
                        OpenBookButtonUp)),

                    (ResetSkillButton = new TSInputButton(
                        "ResetSkill",
                        ResetSkillButtonDown,
                        ResetSkillButtonPressed,
                        ResetSkillButtonUp)),

                    (ResetAllSkillButton = new TSInputButton(
                        "ResetAllSkill",
                        ResetAllSkillButtonDown,
                        ResetAllSkillButtonPressed,
                        ResetAllSkillButtonUp)),

                    (KeyBindingButton = new TSInputButton(
                        "KeyBinding",
                        KeyBindingButtonDown,
                        KeyBindingButtonPressed,
                        KeyBindingButtonUp)),
                    (WorldDifficultyButton = new TSInputButton(
                        "WorldDifficulty",
                        WorldDifficultyButtonDown,
                        WorldDifficultyButtonPressed,
                        WorldDifficultyButtonUp)),
                    (UIDepthUpButton = new TSInputButton(
                        "UIDepthUp",
                        UIDepthUpButtonDown,
                        UIDepthUpButtonPressed,
                        UIDepthUpButtonUp)),
                    (UIDepthDownButton = new TSInputButton(
                        "UIDepthDown",
                        UIDepthDownButtonDown,
                        UIDepthDownButtonPressed,
                        UIDepthDownButtonUp)),
                    (UIPauseButton = new TSInputButton(
                        "UIPause",
                        UIPauseButtonDown,
                        UIPauseButtonPressed,
                        UIPauseButtonUp)) };
            }
        }

        /// <summary>
        /// Writes one log line per controller Rewired knows about, putting the type first and then
        /// the name and id. For example, a joystick named Pad with id 0 logs "Connected Joystick:
        /// Pad(ID:0)".
        /// </summary>
        private void SetupController() {
            foreach (var controller in ReInput.controllers.Controllers) {
                Debug.LogFormat("Connected {2}: {0}(ID:{1})", controller.name, controller.identifier.controllerId, controller.type);
            }
        }

        /// <summary>
        /// Logs the new controller in the same format as SetupController, then calls SetupKeys on
        /// every button in list order so each one rebuilds its key data for the changed set of
        /// controllers.
        /// </summary>
        private void OnControllerAdded(ControllerAssignmentChangedEventArgs args) {
            Debug.LogFormat("OnControllerAdded {2}: {0}(ID:{1})", args.controller.name, args.controller.identifier.controllerId, args.controller.type);
            for (int i = 0; i < _buttonList.Count; i++) {
                _buttonList[i].SetupKeys();
            }
        }

        /// <summary>
        /// Mirrors OnControllerAdded, with the same log format and the same SetupKeys pass over
        /// every button, run after a controller leaves the player.
        /// </summary>
        private void OnControllerRemoved(ControllerAssignmentChangedEventArgs args) {
            Debug.LogFormat("OnControllerRemoved {2}: {0}(ID:{1})", args.controller.name, args.controller.identifier.controllerId, args.controller.type);
            for (int i = 0; i < _buttonList.Count; i++) {
                _buttonList[i].SetupKeys();
            }
        }

        /// <summary> 마지막 컨트롤러 타입에 해당하는 액션의 키입력 정보를 반환한다. </summary>
        public string GetKey(ActionNames actionName) {
            // Does a linear search by name. It returns the key text of the first button whose
            // ButtonID equals the enum member's name, asking for the binding of
            // CurrentControllerType; a member named Jump would match the button built as "Jump".
            // It returns null when the list was never built or no id matches.
            if (_buttonList != null) {
                for (int i = 0; i < _buttonList.Count; i++) {
                    var button = _buttonList[i];
                    // Null entries are skipped. The comparison is exact string equality on
                    // ToString(), so case and spelling must agree.
                    if (button != null && button.ButtonID == actionName.ToString()) {
                        return button.GetKey(CurrentControllerType);
                    }
                }
            }
            return null;
        }

        // 뷰 매핑들
        public List<string> GetElementMapsWithAction(ControllerType controllerType, string actionName) {
            // Returns null when there is no player. Otherwise it returns a list, possibly empty,
            // of the element names bound to actionName on controllers of the given type.
            if (_player != null) {
                List<string> retValue = new List<string>();

                List<ActionElementMap> controlMapResults = new List<ActionElementMap>();
                // Asks Rewired for button maps of this action on controller id 0 of the given
                // type. The true argument skips disabled maps, the results list receives the maps,
                // and the return value is how many were found.
                int resultsCount = _player.controllers.maps.GetButtonMapsWithAction(controllerType, 0, actionName, true, controlMapResults);
                // Button maps take priority: axis maps are looked up only when no button map
                // exists, so an action bound to both returns only its button elements.
                if (resultsCount > 0) {
                    // 조회 성공 (버튼)
                    for (int i = 0; i < resultsCount; i++) {
                        retValue.Add(controlMapResults[i].elementIdentifierName);
                    }
                } else {
                    // 축 조회
                    resultsCount = _player.controllers.maps.GetAxisMapsWithAction(controllerType, 0, actionName, true, controlMapResults);
                    // Reads exactly as many entries as the axis query reports; a count of zero
                    // leaves the returned list empty rather than null.
                    for (int i = 0; i < resultsCount; i++) {
                        retValue.Add(controlMapResults[i].elementIdentifierName);
                    }
                }
                return retValue;
            }
            return null;
        }

        /// <summary>
        /// Per-frame poll that updates both movement vectors, turns Rewired's button events into
        /// one trigger per button, and then updates the controller type. With no player it does
        /// nothing at all, not even the controller type check.
        /// </summary>
        public void GetInputState() {
            if (_player != null) {
                // The axis values are stored as Rewired returns them; ThresholdCharacter and
                // ThresholdUI are not applied in this method.
                _primaryMovement.x = _player.GetAxis("MoveHorizontal");
                _primaryMovement.y = _player.GetAxis("MoveVertical");

                _rightPadMovement.x = _player.GetAxis("UICursorHorizontal2");
                _rightPadMovement.y = _player.GetAxis("UICursorVertical2");

                if (_buttonList != null) {
                    for (int i = 0; i < _buttonList.Count; i++) {
                        if (_buttonList[i] != null) {
                            // The else-if chain picks at most one trigger per button per call, in
                            // the priority order down, up, held. Rewired's GetButton is also true
                            // on the frame a press begins, so checking GetButtonDown first makes
                            // that frame report a down rather than a press.
                            if (_player.GetButtonDown(_buttonList[i].ButtonID)) {
                                _buttonList[i].TriggerButtonDown();
                            } else if (_player.GetButtonUp(_buttonList[i].ButtonID)) {
                                _buttonList[i].TriggerButtonUp();
                            } else if (_player.GetButton(_buttonList[i].ButtonID)) {
                                _buttonList[i].TriggerButtonPressed();
                            }
                        }
                    }
                }

                // Runs after every button has been polled and only when a player exists, so a
                // device switch is picked up at the end of the same poll.
                RefreshControllType();
            }
        }

        /// <summary>
        /// 버튼 상태 처리.
        /// </summary>
        public void ProcessButtonStates() {
            // Ages the one-frame states: a button left in ButtonDown becomes ButtonPressed, and
            // one in ButtonUp becomes Off, while ButtonPressed and Off stay as they are. Without
            // this step a released button would stay in ButtonUp, because GetInputState calls no
            // trigger for a button that is idle.
            if (_buttonList != null) {
                for (int i = 0; i < _buttonList.Count; i++) {
                    if (_buttonList[i] != null) {
                        if (_buttonList[i].CheckState(ButtonStates.ButtonDown)) {
                            _buttonList[i].State.ChangeState(ButtonStates.ButtonPressed);
                        }
                        // Checked independently of the ButtonDown case above; a button found in
                        // ButtonUp goes straight to Off here.
                        if (_buttonList[i].CheckState(ButtonStates.ButtonUp)) {
                            _buttonList[i].State.ChangeState(ButtonStates.Off);
                        }
                    }
                }
            }
        }

        // 최근 컨트롤러 타입 조회해서 변경
        private void RefreshControllType() {
            // Exits when Rewired's controller manager is not available, leaving
            // CurrentControllerType unchanged.
            if (null == ReInput.controllers) { return; }
            ControllerType controllerType = ReInput.controllers.GetLastActiveControllerType();

            // Acts only on a change, so the cursor update and the event run once per switch rather
            // than every frame. For example, moving from keyboard to a gamepad hides the cursor
            // when a UIManager exists and sends GAME_CONTROLLER_TYPE_CHANGED with Joystick once;
            // later polls on the same gamepad do nothing.
            if (CurrentControllerType != controllerType) {
                CurrentControllerType = controllerType;

                // 커서 세팅
                SetVisibleMouseCursor();

                // Sent after the cursor has been updated, with the new type as its payload.
                GlobalEvent<ControllerType>.Send(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED, CurrentControllerType);
            }
        }

        // 마우스 보일지/말지 세팅
        public void SetVisibleMouseCursor() {
            // Skipped entirely while no UIManager instance exists, so the cursor keeps whatever
            // visibility it already had.
            if (XStaticBehaiour<UIManager>.Instance != null) {
                // Only Joystick hides the cursor; Keyboard, Mouse and every other type show it.
                if (CurrentControllerType == ControllerType.Joystick) { // 조이스틱
                    Singleton<CursorManager>.Instance.SetInvisible();
                } else {
                    Singleton<CursorManager>.Instance.SetVisible();
                }
            }
        }

        // 조이스틱에서의 이벤트 처리를 위한 UI 이동 버튼
        public bool TryJoystickUIMoveButton() {
            // Returns true only when all of these hold: the last controller is a joystick, a
            // UIManager exists, its PopupManager reports main popups open, and the centered popup
            // is WorldMap. Any other case falls through to false.
            if (CurrentControllerType == ControllerType.Joystick) {
                // The null test comes first in the && so that PopupManager is read only on an
                // existing UIManager.
                if (XStaticBehaiour<UIManager>.Instance != null &&
                    XStaticBehaiour<UIManager>.Instance.PopupManager.CheckForMainOpenPopups()) {
                    if (XStaticBehaiour<UIManager>.Instance.PopupManager.CenterPopupName == UIPopupNames.WorldMap) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// JumpButton receives these three methods in Initialization. Each one only sets the
        /// button's state to a single value, and ProcessButtonStates later moves ButtonDown on to
        /// ButtonPressed.
        /// </summary>
        public void JumpButtonDown() {
            JumpButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void JumpButtonPressed() {
            JumpButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void JumpButtonUp() {
            JumpButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The Attack handlers follow the same pattern as Jump's: one state per handler and no
        /// other effect.
        /// </summary>
        public void AttackButtonDown() {
            AttackButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void AttackButtonPressed() {
            AttackButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void AttackButtonUp() {
            AttackButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// These write SubAttackButton, the same object stored in _buttonList, so the polled entry
        /// and the public property share one state.
        /// </summary>
        public void SubAttackButtonDown() {
            SubAttackButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void SubAttackButtonPressed() {
            SubAttackButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void SubAttackButtonUp() {
            SubAttackButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The Cast1 to Cast4 handlers each touch only their own button, so holding two cast
        /// buttons keeps two independent states.
        /// </summary>
        public void Cast1ButtonDown() {
            Cast1Button.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void Cast1ButtonPressed() {
            Cast1Button.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void Cast1ButtonUp() {
            Cast1Button.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void Cast2ButtonDown() {
            Cast2Button.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void Cast2ButtonPressed() {
            Cast2Button.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void Cast2ButtonUp() {
            Cast2Button.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void Cast3ButtonDown() {
            Cast3Button.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void Cast3ButtonPressed() {
            Cast3Button.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void Cast3ButtonUp() {
            Cast3Button.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void Cast4ButtonDown() {
            Cast4Button.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void Cast4ButtonPressed() {
            Cast4Button.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void Cast4ButtonUp() {
            Cast4Button.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// Potion1Button is null before Initialization, so calling these handlers earlier would
        /// throw a NullReferenceException.
        /// </summary>
        public void Potion1ButtonDown() {
            Potion1Button.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void Potion1ButtonPressed() {
            Potion1Button.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void Potion1ButtonUp() {
            Potion1Button.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// Interact and OrderInteract are separate actions with separate state objects, polled in
        /// list order right after Potion1.
        /// </summary>
        public void InteractButtonDown() {
            InteractButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void InteractButtonPressed() {
            InteractButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void InteractButtonUp() {
            InteractButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void OrderInteractButtonDown() {
            OrderInteractButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void OrderInteractButtonPressed() {
            OrderInteractButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void OrderInteractButtonUp() {
            OrderInteractButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The skill, inventory and item popup handlers each set only the state of their matching
        /// popup button.
        /// </summary>
        public void PopupSkillButtonDown() {
            PopupSkillButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void PopupSkillButtonPressed() {
            PopupSkillButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void PopupSkillButtonUp() {
            PopupSkillButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void PopupInventoryButtonDown() {
            PopupInventoryButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void PopupInventoryButtonPressed() {
            PopupInventoryButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void PopupInventoryButtonUp() {
            PopupInventoryButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void PopupItemButtonDown() {
            PopupItemButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void PopupItemButtonPressed() {
            PopupItemButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void PopupItemButtonUp() {
            PopupItemButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// Despite the shorter name, SubmitButtonDown and its two siblings drive UISubmitButton,
        /// whose ButtonID is UISubmit.
        /// </summary>
        public void SubmitButtonDown() {
            UISubmitButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void SubmitButtonPressed() {
            UISubmitButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void SubmitButtonUp() {
            UISubmitButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The Submit2 handlers target UISubmit2Button, which keeps a state separate from the first
        /// submit button.
        /// </summary>
        public void Submit2ButtonDown() {
            UISubmit2Button.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void Submit2ButtonPressed() {
            UISubmit2Button.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void Submit2ButtonUp() {
            UISubmit2Button.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The SubmitClick handlers target UISubmitClickButton, a third submit button with its own
        /// state.
        /// </summary>
        public void SubmitClickButtonDown() {
            UISubmitClickButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void SubmitClickButtonPressed() {
            UISubmitClickButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void SubmitClickButtonUp() {
            UISubmitClickButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The MoveUp to MoveRight handlers drive the four UIMove buttons. Each direction keeps its
        /// own state, so a diagonal input shows up as two active buttons.
        /// </summary>
        public void MoveUpButtonDown() {
            UIMoveUpButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void MoveUpButtonPressed() {
            UIMoveUpButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void MoveUpButtonUp() {
            UIMoveUpButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void MoveDownButtonDown() {
            UIMoveDownButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void MoveDownButtonPressed() {
            UIMoveDownButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void MoveDownButtonUp() {
            UIMoveDownButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void MoveLeftButtonDown() {
            UIMoveLeftButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void MoveLeftButtonPressed() {
            UIMoveLeftButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void MoveLeftButtonUp() {
            UIMoveLeftButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void MoveRightButtonDown() {
            UIMoveRightButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void MoveRightButtonPressed() {
            UIMoveRightButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void MoveRightButtonUp() {
            UIMoveRightButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The Cancel handlers drive UICancelButton, whose ButtonID is UICancel.
        /// </summary>
        public void CancelButtonDown() {
            UICancelButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void CancelButtonPressed() {
            UICancelButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void CancelButtonUp() {
            UICancelButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// Control, Alternative and Shift each get their own state here; combining them with other
        /// buttons is left to the code that reads those states.
        /// </summary>
        public void ControlButtonDown() {
            ControlButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void ControlButtonPressed() {
            ControlButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void ControlButtonUp() {
            ControlButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void AlternativeButtonDown() {
            AlternativeButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void AlternativeButtonPressed() {
            AlternativeButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void AlternativeButtonUp() {
            AlternativeButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void ShiftButtonDown() {
            ShiftButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void ShiftButtonPressed() {
            ShiftButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void ShiftButtonUp() {
            ShiftButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The High/Low Previous/Next handlers appear here in a different order from the list. That
        /// has no effect, because each handler names its button property directly.
        /// </summary>
        public void UIHighPreviousButtonDown() {
            UIHighPreviousButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void UIHighPreviousButtonPressed() {
            UIHighPreviousButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void UIHighPreviousButtonUp() {
            UIHighPreviousButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void UILowPreviousButtonDown() {
            UILowPreviousButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void UILowPreviousButtonPressed() {
            UILowPreviousButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void UILowPreviousButtonUp() {
            UILowPreviousButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void UIHighNextButtonDown() {
            UIHighNextButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void UIHighNextButtonPressed() {
            UIHighNextButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void UIHighNextButtonUp() {
            UIHighNextButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void UILowNextButtonDown() {
            UILowNextButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void UILowNextButtonPressed() {
            UILowNextButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void UILowNextButtonUp() {
            UILowNextButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The SpawnUICursor handlers set only SpawnUICursorButton; this class does not show or
        /// hide any cursor in response.
        /// </summary>
        public void SpawnUICursorButtonDown() {
            SpawnUICursorButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void SpawnUICursorButtonPressed() {
            SpawnUICursorButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void SpawnUICursorButtonUp() {
            SpawnUICursorButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The Setting handlers are wired to SettingButton, the last entry built before the three
        /// buttons that have no handlers.
        /// </summary>
        public void SettingButtonDown() {
            SettingButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void SettingButtonPressed() {
            SettingButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void SettingButtonUp() {
            SettingButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// Range, Comparison and Sorting have handlers, unlike Equip, Use and Discard, which were
        /// built with none.
        /// </summary>
        public void RangeButtonDown() {
            RangeButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void RangeButtonPressed() {
            RangeButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void RangeButtonUp() {
            RangeButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void ComparisonButtonDown() {
            ComparisonButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void ComparisonButtonPressed() {
            ComparisonButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void ComparisonButtonUp() {
            ComparisonButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void SortingButtonDown() {
            SortingButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void SortingButtonPressed() {
            SortingButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void SortingButtonUp() {
            SortingButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The OpenBook handlers set OpenBookButton's state the same way as all the others.
        /// </summary>
        public void OpenBookButtonDown() {
            OpenBookButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void OpenBookButtonPressed() {
            OpenBookButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void OpenBookButtonUp() {
            OpenBookButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// ResetSkill and ResetAllSkill are separate buttons, so triggering one leaves the other's
        /// state alone.
        /// </summary>
        public void ResetSkillButtonDown() {
            ResetSkillButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void ResetSkillButtonPressed() {
            ResetSkillButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void ResetSkillButtonUp() {
            ResetSkillButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void ResetAllSkillButtonDown() {
            ResetAllSkillButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void ResetAllSkillButtonPressed() {
            ResetAllSkillButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void ResetAllSkillButtonUp() {
            ResetAllSkillButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The KeyBinding handlers change only the KeyBinding button's state and leave its bindings
        /// untouched; key data is rebuilt only by SetupKeys in the controller events.
        /// </summary>
        public void KeyBindingButtonDown() {
            KeyBindingButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void KeyBindingButtonPressed() {
            KeyBindingButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void KeyBindingButtonUp() {
            KeyBindingButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// The WorldDifficulty handlers are wired to WorldDifficultyButton in Initialization.
        /// </summary>
        public void WorldDifficultyButtonDown() {
            WorldDifficultyButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void WorldDifficultyButtonPressed() {
            WorldDifficultyButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void WorldDifficultyButtonUp() {
            WorldDifficultyButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// UIDepthUp and UIDepthDown are two buttons with independent states.
        /// </summary>
        public void UIDepthUpButtonDown() {
            UIDepthUpButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void UIDepthUpButtonPressed() {
            UIDepthUpButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void UIDepthUpButtonUp() {
            UIDepthUpButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        public void UIDepthDownButtonDown() {
            UIDepthDownButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void UIDepthDownButtonPressed() {
            UIDepthDownButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void UIDepthDownButtonUp() {
            UIDepthDownButton.State.ChangeState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// These handlers drive UIPause, the last entry in _buttonList, so it is polled last on
        /// each GetInputState.
        /// </summary>
        public void UIPauseButtonDown() {
            UIPauseButton.State.ChangeState(ButtonStates.ButtonDown);
        }

        public void UIPauseButtonPressed() {
            UIPauseButton.State.ChangeState(ButtonStates.ButtonPressed);
        }

        public void UIPauseButtonUp() {
            UIPauseButton.State.ChangeState(ButtonStates.ButtonUp);
        }
    }
}
