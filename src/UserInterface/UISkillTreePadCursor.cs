/*
 * Drives a gamepad cursor over the skill tree popup. While a joystick is the active controller and
 * the character skill window is frontmost, each frame it raycasts UI graphics at a set of ray
 * points to decide which skill element is hovered. It forwards submit and reset button releases to
 * that element as left and right clicks. When the hovered element changes, a coroutine scrolls the
 * popup panel toward the element's slot, and the cursor animation switches by the skill's use
 * type. OnStart must run first to find the GraphicRaycaster, and controller-type changes show or
 * hide the animated cursor image.
 */
using Rewired;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using PlayerWindowNames = ObmeRix.UserInterface.UIPopupNames;

namespace ObmeRix.UserInterface
{
    public class UISkillTreePadCursor : TSUIPointerEvent
    {
        public UICharacterSkillPopup SkillPopup;
        public UISkillTreePadAnimationImage AnimationImage;

        public GameObject Canvas;
        /// <summary>
        /// Positions sampled by RaycastBox each frame. Any of them can supply the hovered element.
        /// </summary>
        public RectTransform[] RayPoints;

        /// <summary>
        /// Assigned in OnStart from the popup manager's canvas. FindElementByRaycast uses it
        /// directly, so it must be assigned before RaycastBox runs.
        /// </summary>
        private GraphicRaycaster _raycastor;
        private PointerEventData _pointerEventData;

        /// <summary>
        /// Non-null while ProcessMoveToTarget is running. StartMoveToTarget checks it so only one
        /// scroll coroutine exists, and the coroutine clears it when it finishes.
        /// </summary>
        private Coroutine _pointerMoveCoroutine;
        /// <summary>
        /// Distance in anchored-position units below which the scroll stops easing and snaps to the
        /// slot.
        /// </summary>
        private const float PONINTER_MOVE_THRESHOLD = 0.2f;
        /// <summary>
        /// Lerp rate per second, scaled by frame time. At 60 fps, 15 / 60 = 0.25, so each frame
        /// closes a quarter of the remaining distance.
        /// </summary>
        private const float POINTER_MOVE_SPEED = 15.0f;

        public UISkillTreeElement SkillElement { get; private set; }

        public override void AutoGetComponents()
        {
            AnimationImage = GetComponentInChildren<UISkillTreePadAnimationImage>();
            SkillPopup = GetComponentInParent<UICharacterSkillPopup>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<ControllerType>.Register(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED,
                                                 OnChangeGameController);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<ControllerType>.Unregister(GlobalEventType.GAME_CONTROLLER_TYPE_CHANGED,
                                                   OnChangeGameController);
        }

        private void OnChangeGameController(ControllerType controllerType)
        {
            RefreshCursor(controllerType);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Overwrites any Canvas assigned in the inspector with the popup manager's object.
            Canvas = XStaticBehaiour<UIManager>.Instance.PopupManager.gameObject;
            if (Canvas != null)
            {
                _raycastor = Canvas.GetComponent<GraphicRaycaster>();
            }

            RefreshCursor(Singleton<TSInputManager>.Instance.CurrentControllerType);
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            // Before the first start, OnStart performs this refresh itself, so only re-enables
            // refresh here.
            if (IsStarted)
            {
                RefreshCursor(Singleton<TSInputManager>.Instance.CurrentControllerType);
            }
        }

        private void Update()
        {
            // With mouse or keyboard the cursor does nothing, and no hover is set or cleared from
            // here.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType != ControllerType.Joystick)
            {
                return;
            }

            PlayerWindowNames windowFirstName = XStaticBehaiour<UIManager>.Instance.PopupManager.WindowFirstName;
            // When another popup is in front, the hover is dropped and scrolling stops so no
            // element stays highlighted behind it.
            if (windowFirstName != PlayerWindowNames.CharacterSkill)
            {
                StopMoveToTarget();
                OnPonterExit();
                return;
            }

            RaycastBox();

            // Acts on the element found by the raycast earlier in this frame. Submit is tested
            // before reset, and the early return allows at most one action per frame.
            if (Singleton<TSInputManager>.Instance.UISubmitButton.CheckState(ButtonStates.ButtonUp))
            {
                if (SkillElement != null)
                {
                    SkillElement.OnPointerUpClickLeft();
                }

                return;
            }

            if (Singleton<TSInputManager>.Instance.ResetSkillButton.CheckState(ButtonStates.ButtonUp))
            {
                if (SkillElement != null)
                {
                    SkillElement.OnPointerClickRight();
                }

                return;
            }
        }

        public void RefreshCursor(ControllerType type)
        {
            // A joystick shows the looping idle animation; any other controller hides the cursor
            // image.
            if (type == ControllerType.Joystick)
            {
                AnimationImage.SetActive(true);
                AnimationImage.PlayAnimationLoop(AnimationImage.Sprites);
            }
            else
            {
                AnimationImage.SetActive(false);
            }
        }

        public void RaycastBox()
        {
            // Hover is only updated while the stick is at rest. While it moves, control falls to
            // the end, which clears the hover and restores the idle animation every frame.
            if (RayPoints.IsValidArray() && DetermineToStopMovement())
            {
                bool isReadyToRefreshCursor = false;
                // Points are checked in order. A point hitting an element other than the current
                // one switches to it at once, even if an earlier point still hit the current
                // element.
                for (int i = 0; i < RayPoints.Length; i++)
                {
                    UISkillTreeElement foundElement = FindElementByRaycast(RayPoints[i].position);
                    if (foundElement != null)
                    {
                        if (SkillElement == null)
                        {
                            OnPonterEnter(foundElement);
                            StartMoveToTarget();
                            // The hovered skill's use type picks the cursor animation.
                            RefreshByTargetType(SkillElement.SkillData.Use);
                            return;
                        }

                        if (SkillElement != foundElement)
                        {
                            StopMoveToTarget();
                            OnPonterExit();
                            OnPonterEnter(foundElement);
                            StartMoveToTarget();
                            RefreshByTargetType(SkillElement.SkillData.Use);
                            return;
                        }

                        isReadyToRefreshCursor = true;
                    }
                }

                // At least one point is still on the current element, so hover, scrolling and
                // animation are left as they are.
                if (isReadyToRefreshCursor)
                {
                    return;
                }
            }

            // Reached when the stick is moving, RayPoints is not a valid array, or no point hit an
            // element.
            StopMoveToTarget();
            OnPonterExit();
            RefreshByTargetType(SkillUseTypes.None);
        }

        private bool DetermineToStopMovement()
        {
            // Dead zone of 0.1 on each axis. For example, (0.05, 0.08) counts as at rest, while
            // (0.12, 0) counts as moving.
            if (Mathf.Abs(Singleton<TSInputManager>.Instance.PrimaryMovement.x) >= 0.1f ||
                Mathf.Abs(Singleton<TSInputManager>.Instance.PrimaryMovement.y) >= 0.1f)
            {
                return false;
            }

            return true;
        }

        private void RefreshByTargetType(SkillUseTypes skillUse)
        {
            switch (skillUse)
            {
                // Instant, Active and SelectActive all share the active sprite set.
                case SkillUseTypes.Instant:
                case SkillUseTypes.Active:
                case SkillUseTypes.SelectActive:
                    AnimationImage.PlayAnimationStartLoop(AnimationImage.ActiveSprites, 5);
                    break;

                case SkillUseTypes.Passive:
                    AnimationImage.PlayAnimationStartLoop(AnimationImage.PassiveSprites, 5);
                    break;

                case SkillUseTypes.SelectPassive:
                    AnimationImage.PlayAnimationStartLoop(AnimationImage.SelectPassiveSprites, 5);
                    break;

                // None restores the idle loop that RefreshCursor starts.
                case SkillUseTypes.None:
                    AnimationImage.PlayAnimationLoop(AnimationImage.Sprites);
                    break;

                default:
                    break;
            }
        }

        private UISkillTreeElement FindElementByRaycast(Vector3 pointPosition)
        {
            _pointerEventData = new PointerEventData(null);
            _pointerEventData.position = pointPosition;

            List<RaycastResult> results = new List<RaycastResult>();
            _raycastor.Raycast(_pointerEventData, results);

            // The first result for which FindFirstParentComponent returns an element decides the
            // hit. Results with no game object are skipped.
            for (int i = 0; i < results.Count; i++)
            {
                if (results[i].gameObject == null)
                {
                    continue;
                }

                UISkillTreeElement element = results[i].gameObject.FindFirstParentComponent<UISkillTreeElement>();
                if (element != null)
                {
                    return element;
                }
            }
            return null;
        }

        #region Pointer

        /// <summary>
        /// The element must be non-null. The previous element is not exited here, so RaycastBox
        /// calls OnPonterExit before switching.
        /// </summary>
        public void OnPonterEnter(UISkillTreeElement skillElement)
        {
            SkillElement = skillElement;
            SkillElement.OnPointerEnter();
        }

        public void OnPonterExit()
        {
            // Once SkillElement is cleared, further calls do nothing.
            if (SkillElement != null)
            {
                SkillElement.OnPointerExit();
                SkillElement = null;
            }
        }

        #endregion Pointer

        #region Move Coroutine

        private void StartMoveToTarget()
        {
            if (Singleton<TSInputManager>.Instance.CurrentControllerType != ControllerType.Joystick)
            {
                return;
            }

            if (SkillElement == null)
            {
                return;
            }

            // If a coroutine is already running, none is started. The running loop reads
            // SkillElement every frame, so it follows the current element.
            if (_pointerMoveCoroutine == null)
            {
                _pointerMoveCoroutine = StartXCoroutine(ProcessMoveToTarget());
            }
        }

        private void StopMoveToTarget()
        {
            StopXCoroutine(ref _pointerMoveCoroutine);
        }

        private IEnumerator ProcessMoveToTarget()
        {
            // The panel content is what moves: its anchored position eases toward the hovered
            // element's slot position.
            UIPopupPanelScroll panelScroll = SkillPopup.Panel;

            float distance = float.MaxValue;
            // Distance starts at float.MaxValue so the loop body runs at least once. Distance is
            // measured before each lerp step.
            while (distance > PONINTER_MOVE_THRESHOLD)
            {
                if (SkillElement != null)
                {
                    distance = Vector3.Distance(panelScroll.anchoredPosition3D, SkillElement.SlotPosition);
                    panelScroll.anchoredPosition3D = Vector3.Lerp(panelScroll.anchoredPosition3D,
                                                                          SkillElement.SlotPosition,
                                                                          POINTER_MOVE_SPEED * Time.deltaTime);
                }
                yield return new WaitForEndOfFrame();
            }

            if (SkillElement != null)
            {
                // Snaps to the exact slot position to remove the residual gap left under the
                // threshold.
                panelScroll.anchoredPosition3D = SkillElement.SlotPosition;
            }

            // Clearing the handle lets a later StartMoveToTarget begin a new scroll.
            _pointerMoveCoroutine = null;
        }

        #endregion Move Coroutine
    }
}
