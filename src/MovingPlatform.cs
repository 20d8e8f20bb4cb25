/*
 * Moves a platform back and forth along its PlatformPoint waypoints and carries the player by
 * parenting the player's transform to it. SetupMovePoint gives each point its index, stop time,
 * onward direction and frozen world position. TargetPosition and RefreshPoint then walk those
 * indices to the last point and back to the first. In Auto mode the platform travels continuously
 * and pauses at each point. In EnterPlayer and InputPlayer modes, landing or the interact button
 * runs StartProcess, the platform travels one leg, then waits for the next start. Update and the
 * trigger callbacks coordinate through the _isExit, _isStarted, _isInput and _isMoveable flags.
 */
using System.Collections;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class MovingPlatform : XBehaviour
    {
        /// <summary>
        /// None disables both movement and trigger handling. Auto moves regardless of the player.
        /// EnterPlayer starts a leg when the player lands. InputPlayer starts a leg on the interact
        /// button while the prompt is shown.
        /// </summary>
        public ActivatePlatformModes ActivateMode;                                  // 플랫폼 작동 방식을 해당 값에 따라 정의합니다.
        public Animator ModelAnimatior = default;
        public BoxCollider2D Collider = default;

        /// <summary>
        /// Array order becomes index order. At least two points are required; with fewer,
        /// Initialize only logs a warning and Move does nothing.
        /// </summary>
        public PlatformPoint[] Points = default;                                    // 포인트 리스트(순서대로 정의)
        /// <summary>
        /// The platform advances MoveSpeed * 0.1 units per frame, so speed depends on frame rate.
        /// For example, 1 at 60 fps gives 6 units per second.
        /// </summary>
        [Tooltip("플랫폼 이동 속도를 정의합니다.")]
        public float MoveSpeed = 1f;                                                // 플랫폼 이동 속도 
        /// <summary>
        /// StartProcess plays the start animation for this many seconds before setting _isStarted.
        /// </summary>
        [Tooltip("플레이어가 진입 후 움직이기전 대기 시간을 정합니다. ")]
        public float ChangeMoveToDuration = 1.5f;                                   // 플레이어가 진입 후 움직이기전 대기 시간 
        /// <summary>
        /// SetupMovePoint copies this into every point's StopDuration. With the default 0, the stop
        /// coroutines skip their wait loop.
        /// </summary>
        [Tooltip("플랫폼이 포인트에 도착 후 멈춰있을 시간을 정합니다. ")]
        public float StopToPointDuration = default;                                 // 플랫폼이 포인트에 도착 후 멈춰있을 시간 
        [Tooltip("True라면, 플랫폼이 반복해서 움직입니다. ")]
        public bool IsLoop = true;                                                  // 반복여부
        /// <summary>
        /// When true, leaving the trigger unparents the player only if they are horizontally
        /// outside the collider's half width. A jump straight up therefore keeps them attached.
        /// When false, any exit unparents at once.
        /// </summary>
        [Tooltip("True라면, 플레이어가 점프를 하더라도 속도를 플랫폼과 맞춥니다. ")]
        public bool IsJumpingMoveCorrection = true;                                 // 해당 값이 True라면, 플레이어가 점프를 하더라도 움직입니다 (모드별 적용 범위 다름) 
        /// <summary>
        /// InputPlayer mode needs this point. Without it, SpawnInteractionUI only logs a warning,
        /// so no prompt appears and input cannot start a ride.
        /// </summary>
        [Tooltip("UI표시 위치를 지정합니다.")]
        public Transform UIInteractionPoint = null;                                 // 플레이어 키보드 입력시 UI표시 위치
        [Tooltip("True라면, 플레이어가 움직이는 동안 플랫폼 밖으로 나갈 수 없습니다.")]
        public bool IsLockInPlatformMoving = false;                                 // 해당 값이 True라면 플랫폼이 움직이는 동안에는 플레이어가 플랫폼 밖으로 나갈 수 없습니다.  
        [Tooltip("True라면, 플랫폼이 움직이는 동안 입력을 잠금합니다.")]
        public bool IsLockInputMoving = false;                                      // 해당 값이 True라면 플랫폼이 움직이는 동안에 입력이 무시됩니다.
        [Tooltip("True라면, 플랫폼이 움직이는 동안 피해를 입지 않습니다.")]
        public bool IsNotDamageMoving = false;                                      // 해당 값이 True라면 플랫폼이 움직이는 동안에 피해를 입지 않습니다. 
        [Tooltip("None이 아니라면 해당 트리거가 작동 되었을 때 타임라인을 호출합니다.")]
        public TimeLineNames TimeLineName = TimeLineNames.None;                     // None이 아니라면 해당 트리거가 작동되었을 때 타임라인을 호출한다 
        /// <summary>
        /// OnValidate passes this string to TSEnumEx.ConvertTo to set TimeLineName.
        /// </summary>
        public string TimeLineNameString; // 타임라인 이름 문자열 

        /// <summary>
        /// Animator bool parameter names, each toggled through UpdateAnimatorBoolIfExists.
        /// </summary>
        private string _startAnimationName = "IsStart";                             // 시작시 애니메이션 이름 
        private string _moveAnimationName = "IsMove";                                // 움직일대 애니메이션 이름 
        private string _endAnimationName = "IsEnd";                                 // 끝까지 도달했을 때 애니메이션 이름  

        /// <summary>
        /// The point most recently reached. Its Direction decides whether the next target is the
        /// following or the preceding index. It stays null unless Initialize finds at least two
        /// points.
        /// </summary>
        private PlatformPoint _currentPoint = null;                                 // 현재 포인트 정보
        /// <summary>
        /// Cleared on arrival at a target and set again by the stop coroutines, so Move stays
        /// paused during each stop.
        /// </summary>
        private bool _isMoveable = true;                                            // 움직일 수 있는지 판단합니다.
        /// <summary>
        /// Set by StartProcess after the start delay and cleared by ProcessTriggerStop.
        /// EnterPlayerMove moves only while it is true.
        /// </summary>
        private bool _isStarted = false;                                            // 작동 되었는지 판단합니다. 

        /// <summary>
        /// Non-null exactly while the prompt is shown. InputInteraction accepts a press only then.
        /// </summary>
        private UserInterface.UIInteraction _interactionUI = null;                  // 상호작용 

        // --- [ Computational ] ---
        private bool _isExit = true;
        /// <summary>
        /// Set when an interact press is accepted and cleared when ProcessTriggerStop finishes.
        /// This blocks repeated presses and respawning the prompt during a ride. _isExit above is
        /// false while the player is treated as riding.
        /// </summary>
        private bool _isInput = false;

        public override void AutoGetComponents()
        {
            // All three references are read from this object, except Points, which comes from its
            // children.
            ModelAnimatior = GetComponent<Animator>();
            Collider = GetComponent<BoxCollider2D>();
            Points = this.GetComponentsInOnlyChildren<PlatformPoint>();
        }

        public override void AutoSetting()
        {
            SetupMovePoint();
        }

        public void OnValidate()
        {
            // TimeLineName stays in step with the string whenever the inspector changes a value.
            TSEnumEx.ConvertTo(ref TimeLineName, TimeLineNameString, false);
        }

        protected void Awake()
        {
            // Waypoints must be set up before the first Update, because Move and TargetPosition
            // read _currentPoint.
            Initialize();
        }

        private void Initialize()
        {
            if (Points.Length > 1)
            {
                // Runs again here so runtime indices, stop times and captured positions reflect
                // the scene as it is loaded.
                SetupMovePoint();
                // Starting at index 0 with direction Next makes Points[1] the first target.
                _currentPoint = Points[0];

                // 자동 작동의 경우 애니메이션을 초기화 후 바로 실행
                if (ActivateMode == ActivatePlatformModes.Auto)
                {
                    // Only Auto mode starts the move animation here. The other modes wait for
                    // StartProcess.
                    ModelAnimatior.UpdateAnimatorBoolIfExists(_moveAnimationName, true, true);
                }
            }
            else
            {
                Log.Warning("{0}의 포인트가 지정되지 않았습니다.", this.GetHierarchyName());
            }
        }

        /// <summary>
        /// Example with three points: indices 0, 1, 2 get directions Next, Next, Previous.
        /// Positions are captured here, so targets stay at these world positions even while the
        /// point transforms move with the platform.
        /// </summary>
        private void SetupMovePoint()
        {
            // 포인트 설정 
            for (int i = 0; i < Points.Length; i++)
            {
                Points[i].Index = i;
                Points[i].StopDuration = StopToPointDuration;

                // 끝 포인트를 제외한 포인트는 앞으로 이동, 끝 포인트는 뒤로 이동 하도록 설정
                if (i < Points.Length - 1)
                {
                    Points[i].Direction = MoveDirections.Next;
                }
                else
                {
                    Points[i].Direction = MoveDirections.Previous;
                }

                Points[i].InitPosition = Points[i].transform.position;
            }
        }

        private void Update()
        {
            // A false _isExit means the player is riding, so each frame checks whether they must
            // be detached.
            if (!_isExit)
            {
                if (TryExit())
                {
                    // Detaching also clears the speed multiplier that the move methods set while
                    // riding.
                    Singleton<CharacterManager>.Instance.Player.transform.SetParent(null);
                    _isExit = true;
                    Singleton<CharacterManager>.Instance.Player.HorizontalMovement.ResetMovementSpeedMultiplier();
                }
            }

            // The interact button is read every frame regardless of where the player is.
            // InputInteraction ignores the press unless the prompt is shown.
            if (Singleton<TSInputManager>.Instance.InteractButton.CheckState(ButtonStates.ButtonDown))
            {
                InputInteraction();
            }

            // Move runs after the exit check and the input handling, so a ride started by this
            // frame's press can move in this same frame.
            Move();
        }

        private void InputInteraction()
        {
            // A press is accepted once per ride and only while the prompt exists. StartProcess is
            // skipped when a ride has already started.
            if (!_isInput)
            {
                if (_interactionUI != null)
                {
                    _isInput = true;
                    if (!_isStarted)
                    {
                        StartXCoroutine(StartProcess());
                    }
                }
            }
        }

        private void Move()
        {
            if (Points.Length > 1)
            {
                // Stays false from arrival until the stop coroutine ends, which freezes the
                // platform at the point.
                if (!_isMoveable)
                {
                    return;
                }

                switch (ActivateMode)
                {
                    case ActivatePlatformModes.None:
                        break;

                    case ActivatePlatformModes.Auto:
                        AutoMove();
                        break;

                    case ActivatePlatformModes.EnterPlayer:
                        EnterPlayerMove();
                        break;

                    // InputPlayer shares EnterPlayerMove with EnterPlayer; the two modes differ
                    // only in what triggers StartProcess.
                    case ActivatePlatformModes.InputPlayer:
                        EnterPlayerMove();
                        break;
                }
            }
        }

        private void AutoMove()
        {
            Vector3 target = TargetPosition();

            // MoveTowards never overshoots, so the result is the new position, at most MoveSpeed *
            // 0.1 units closer to the target.
            Vector3 dir = Vector3.MoveTowards(transform.position, target, MoveSpeed * 0.1f);

            // While riding, a rightward step (target.x greater than the new x) gives a
            // right-facing player 0.6 and a left-facing player 1.4. A leftward step reverses this.
            if (!_isExit)
            {
                if (target.x > dir.x)
                {
                    if (Singleton<CharacterManager>.Instance.Player.IsFacingRight)
                    {
                        Singleton<CharacterManager>.Instance.Player.HorizontalMovement.SetMovementSpeedMultiplier(0.6f);
                    }
                    else
                    {
                        Singleton<CharacterManager>.Instance.Player.HorizontalMovement.SetMovementSpeedMultiplier(1.4f);
                    }
                }
                else
                {
                    if (Singleton<CharacterManager>.Instance.Player.IsFacingRight)
                    {
                        Singleton<CharacterManager>.Instance.Player.HorizontalMovement.SetMovementSpeedMultiplier(1.4f);
                    }
                    else
                    {
                        Singleton<CharacterManager>.Instance.Player.HorizontalMovement.SetMovementSpeedMultiplier(0.6f);
                    }
                }
            }

            transform.position = dir;
            // Arrival within 0.1 units stops movement, starts the timed stop, and restores the
            // rider's normal speed.
            if (Vector3.Distance(transform.position, target) < 0.1f)
            {
                _isMoveable = false;
                StartXCoroutine(ProcessAutoStop());

                if (!_isExit)
                {
                    Singleton<CharacterManager>.Instance.Player.HorizontalMovement.ResetMovementSpeedMultiplier();
                }
            }
        }

        private void EnterPlayerMove()
        {
            // Nothing moves until StartProcess has set _isStarted. Between rides the platform
            // rests at the last point reached.
            if (_isStarted)
            {
                Vector3 target = TargetPosition();

                Vector3 dir = Vector3.MoveTowards(transform.position, target, MoveSpeed * 0.1f);

                // Here the position is applied before the speed multiplier is chosen, unlike in
                // AutoMove; the multiplier rule is otherwise the same.
                transform.position = dir;

                if (!_isExit)
                {
                    if (target.x > dir.x)
                    {
                        if (Singleton<CharacterManager>.Instance.Player.IsFacingRight)
                        {
                            Singleton<CharacterManager>.Instance.Player.HorizontalMovement.SetMovementSpeedMultiplier(0.6f);
                        }
                        else
                        {
                            Singleton<CharacterManager>.Instance.Player.HorizontalMovement.SetMovementSpeedMultiplier(1.4f);
                        }
                    }
                    else
                    {
                        if (Singleton<CharacterManager>.Instance.Player.IsFacingRight)
                        {
                            Singleton<CharacterManager>.Instance.Player.HorizontalMovement.SetMovementSpeedMultiplier(1.4f);
                        }
                        else
                        {
                            Singleton<CharacterManager>.Instance.Player.HorizontalMovement.SetMovementSpeedMultiplier(0.6f);
                        }
                    }
                }

                // Arrival resets the rider's speed before ProcessTriggerStop ends the ride.
                if (Vector3.Distance(transform.position, target) < 0.1f)
                {
                    _isMoveable = false;
                    if (!_isExit)
                    {
                        Singleton<CharacterManager>.Instance.Player.HorizontalMovement.ResetMovementSpeedMultiplier();
                    }
                    StartXCoroutine(ProcessTriggerStop());
                }
            }
        }

        private Vector3 TargetPosition()
        {
            // Neighbours are found by a linear search on Index. Example: current index 1 with Next
            // returns Points[2].InitPosition.
            if (_currentPoint.Direction == MoveDirections.Next)
            {
                for (int i = 0; i < Points.Length; i++)
                {
                    if (Points[i].Index == _currentPoint.Index + 1)
                    {
                        return Points[i].InitPosition;
                    }
                }
            }
            else if (_currentPoint.Direction == MoveDirections.Previous)
            {
                for (int i = 0; i < Points.Length; i++)
                {
                    if (Points[i].Index == _currentPoint.Index - 1)
                    {
                        return Points[i].InitPosition;
                    }
                }
            }

            // When no neighbour matches, the current position is returned. The distance is then 0,
            // so the caller treats it as an immediate arrival.
            return transform.position;
        }

        private IEnumerator ProcessAutoStop()
        {
            float stopDuration = 0;

            ModelAnimatior.UpdateAnimatorBoolIfExists(_moveAnimationName, false, true);

            // Counts scaled frame time until the point's StopDuration has passed.
            while (_currentPoint.StopDuration > stopDuration)
            {
                stopDuration += Time.deltaTime;
                yield return null;
            }

            // The point is advanced before movement resumes, so the next TargetPosition already
            // aims at the following leg.
            RefreshPoint();
            ModelAnimatior.UpdateAnimatorBoolIfExists(_moveAnimationName, true, true);
            _isMoveable = true;
        }

        private IEnumerator ProcessTriggerStop()
        {
            float stopDuration = 0;

            // The end animation is raised and _isStarted cleared at once, so the platform stays
            // still until another StartProcess.
            ModelAnimatior.UpdateAnimatorBoolIfExists(_endAnimationName, true, true);
            ModelAnimatior.UpdateAnimatorBoolIfExists(_moveAnimationName, false, true);
            _isStarted = false;

            while (_currentPoint.StopDuration > stopDuration)
            {
                stopDuration += Time.deltaTime;
                yield return null;
            }

            RefreshPoint();
            _isMoveable = true;
            // Clearing _isInput only after the wait blocks new presses and the prompt during the
            // stop.
            _isInput = false;
        }

        private void RefreshPoint()
        {
            // Stepping onto the last index sets Previous, and stepping onto index 0 sets Next.
            // Example with three points: 0 (Next), 1 (Next), 2 (Previous), 1 (Previous), 0 (Next),
            // then the pattern repeats.
            if (_currentPoint.Direction == MoveDirections.Next)
            {
                for (int i = 0; i < Points.Length; i++)
                {
                    if (Points[i].Index == _currentPoint.Index + 1)
                    {
                        Points[i].Direction = Points[i].Index < Points.Length - 1 ? MoveDirections.Next : MoveDirections.Previous;
                        _currentPoint = Points[i];
                        break;
                    }
                }
            }
            else if (_currentPoint.Direction == MoveDirections.Previous)
            {
                for (int i = 0; i < Points.Length; i++)
                {
                    if (Points[i].Index == _currentPoint.Index - 1)
                    {
                        Points[i].Direction = Points[i].Index > 0 ? MoveDirections.Previous : MoveDirections.Next;
                        _currentPoint = Points[i];
                        break;
                    }
                }
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (ActivateMode == ActivatePlatformModes.None)
            {
                return;
            }

            if (IsPlayer(collision))
            {
                // Only a player whose pivot is above the platform's counts as boarding. Parenting
                // then carries them with the platform's position changes.
                if (this.transform.position.y < collision.transform.position.y)
                {
                    collision.transform.SetParent(this.transform);

                    if (ActivateMode == ActivatePlatformModes.InputPlayer)
                    {
                        SpawnInteractionUI();
                    }
                    else if (ActivateMode == ActivatePlatformModes.EnterPlayer)
                    {
                        if (!_isStarted)
                        {
                            StartXCoroutine(StartProcess());
                        }
                    }

                    // From now on Update checks TryExit every frame for this rider.
                    _isExit = false;
                }
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (IsPlayer(collision))
            {
                // The speed multiplier is reset on every player exit, even when the player stays
                // parented.
                Singleton<CharacterManager>.Instance.Player.HorizontalMovement.ResetMovementSpeedMultiplier();

                // Horizontal distance between pivots. Example: with a half width of 1.5, a player
                // 1.2 away (a jump straight up) stays parented, while one 1.6 away is detached.
                float distance = Mathf.Abs(this.transform.position.x - Singleton<CharacterManager>.Instance.Player.transform.position.x);
                if (IsJumpingMoveCorrection)
                {
                    if (!_isExit)
                    {
                        if (distance > this.Collider.bounds.extents.x)
                        {
                            Singleton<CharacterManager>.Instance.Player.transform.SetParent(null);
                            _isExit = true;
                        }
                    }
                }
                else
                {
                    Singleton<CharacterManager>.Instance.Player.transform.SetParent(null);
                    _isExit = true;
                }

                if (ActivateMode == ActivatePlatformModes.InputPlayer)
                {
                    // Leaving in InputPlayer mode removes the prompt; OnTriggerStay2D can show it
                    // again.
                    DespawnInteractionUI();
                }
            }
        }

        /// <summary> 해당 조건을 충족시킨다면 플레이어가 강제적으로 플랫폼을 떠납니다. </summary>
        private bool TryExit()
        {
            // Forces an exit when the player's pivot drops below the platform's, or when the
            // player is grounded more than 1 unit away vertically. Example: platform at y 2,
            // player grounded at y 3.5, distance 1.5, so the player is detached.
            float yPointDis = Mathf.Abs(transform.position.y - Singleton<CharacterManager>.Instance.Player.transform.position.y);
            if (transform.position.y > Singleton<CharacterManager>.Instance.Player.transform.position.y)
            {
                return true;
            }

            if (Singleton<CharacterManager>.Instance.Player.Controller.State.IsGrounded && yPointDis > 1f)
            {
                return true;
            }

            return false;
        }

        private void OnTriggerStay2D(Collider2D collision)
        {
            // SpawnInteractionUI runs every frame while the player is above, but its own guards
            // make the repeated calls do nothing once a prompt exists.
            if (IsPlayer(collision))
            {
                // 플레이어가 플랫폼보다 위에 있을 때
                if (this.transform.position.y < collision.transform.position.y)
                {
                    SpawnInteractionUI();
                }

                // 상황에 따라 조건 충족 시 실행
                if (_isExit)
                {
                    // Re-boards a player who is marked as exited but stands grounded above the
                    // platform, for example after a jump that detached them. The effects are the
                    // same as in OnTriggerEnter2D.
                    if (this.transform.position.y < collision.transform.position.y &&
                        Singleton<CharacterManager>.Instance.Player.Controller.State.IsGrounded)
                    {
                        collision.transform.SetParent(this.transform);
                        if (ActivateMode == ActivatePlatformModes.InputPlayer)
                        {
                            SpawnInteractionUI();
                        }
                        else if (ActivateMode == ActivatePlatformModes.EnterPlayer)
                        {
                            if (!_isStarted)
                            {
                                StartXCoroutine(StartProcess());
                            }
                        }

                        _isExit = false;
                    }
                }
            }
        }

        private IEnumerator StartProcess()
        {
            // The timeline event is sent only when a name is set.
            if (TimeLineName != TimeLineNames.None)
            {
                GlobalEvent<TimeLineNames>.Send(GlobalEventType.TIMELINE_PLAY, TimeLineName);
            }

            if (ActivateMode == ActivatePlatformModes.InputPlayer)
            {
                // The prompt is removed as the ride begins; _isInput then keeps it from coming
                // back until the stop ends.
                DespawnInteractionUI();
            }

            ModelAnimatior.UpdateAnimatorBoolIfExists(_startAnimationName, true, true);

            // WaitForSeconds uses scaled time, so the start delay stretches or stops with
            // Time.timeScale.
            yield return new WaitForSeconds(ChangeMoveToDuration);

            ModelAnimatior.UpdateAnimatorBoolIfExists(_startAnimationName, false, true);
            // Switching to the move animation and setting _isStarted after the delay lets
            // EnterPlayerMove begin on the next Move.
            ModelAnimatior.UpdateAnimatorBoolIfExists(_moveAnimationName, true, true);
            _isStarted = true;
        }

        private bool IsPlayer(Collider2D collision)
        {
            // The collider must carry both the Character tag and the Player layer to count as the
            // player.
            if (collision.CompareTag(GameTags.Character) && TSLayerEx.IsInMask(collision, TSLayers.Mask.Player))
            {
                return true;
            }

            return false;
        }

        protected void SpawnInteractionUI()
        {
            // 'Enter' 모드에선 상호작용 UI가 표시되지 않습니다.
            if (ActivateMode != ActivatePlatformModes.InputPlayer)
            {
                return;
            }
            // Skipped while a ride is in progress or a prompt already exists, so at most one
            // prompt is alive.
            if (_isInput || _interactionUI != null)
            {
                return;
            }

            if (UIInteractionPoint != null)
            {
                _interactionUI = ResourcesManager.SpawnInteraction(UIInteractionPoint);
                if (_interactionUI != null)
                {
                    // The prompt shows the text found for the "Operate" key together with the
                    // interact shortcut.
                    string titleTextKey = JsonDataManager.FindStringClone("Operate");
                    _interactionUI.SetShortcutAction(ActionNames.Interact, ActionNames.None);
                    _interactionUI.SetText(titleTextKey);
                }
            }
            else
            {
                Log.Warning("무빙 플랫폼의 UI위치를 할당받지 못하였습니다.");
            }
        }

        protected void DespawnInteractionUI()
        {
            if (_interactionUI != null)
            {
                _interactionUI.Despawn();
                // Reset to null so that a later SpawnInteractionUI can create a new prompt.
                _interactionUI = null;
            }
        }
    }
}
