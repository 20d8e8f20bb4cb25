/*
 * Lets a popup panel be panned by mouse drag or by gamepad sticks, keeping its anchored position
 * inside set limits. OnDrag moves by the pointer delta. LogicUpdate uses the left stick and
 * MovePadRightStickLogic the right stick, moving by MoveSpeed scaled by how far the stick is
 * pushed. The stick methods act only with a joystick and when no window popup is open. Every move
 * ends with Bounding.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.EventSystems;

namespace ObmeRix.UserInterface
{
    public class UIPopupPanelScroll : XBehaviour, IDragHandler
    {
        /// <summary>
        /// These flags gate only stick movement; dragging always moves on both axes.
        /// </summary>
        public bool Horizontal;
        public bool Vertical;
        public float MoveSpeed = 10f;

        /// <summary>
        /// Limits used by Bounding. The x position stays between MaxSizeRight as the lower bound
        /// and MaxSizeLeft as the upper bound. The y position stays between MaxSizeUp as the lower
        /// bound and MaxSizeDown as the upper bound.
        /// </summary>
        public float MaxSizeLeft;
        public float MaxSizeRight;
        public float MaxSizeUp;
        public float MaxSizeDown;

        public void OnDrag(PointerEventData eventData)
        {
            rectTransform.anchoredPosition += eventData.delta;
            Bounding();
        }

        /// <summary>
        /// Clamps each axis to its limits. With MaxSizeLeft at 100, an x of 130 becomes 100; with
        /// MaxSizeRight at -100, an x of -130 becomes -100. The y position is handled the same way
        /// with MaxSizeUp and MaxSizeDown.
        /// </summary>
        public void Bounding()
        {
            if (rectTransform.anchoredPosition.x > MaxSizeLeft)
            {
                rectTransform.anchoredPosition = new Vector3(MaxSizeLeft, rectTransform.anchoredPosition.y);
            }
            else if (rectTransform.anchoredPosition.x < MaxSizeRight)
            {
                rectTransform.anchoredPosition = new Vector3(MaxSizeRight, rectTransform.anchoredPosition.y);
            }

            if (rectTransform.anchoredPosition3D.y < MaxSizeUp)
            {
                rectTransform.anchoredPosition = new Vector3(rectTransform.anchoredPosition.x, MaxSizeUp);
            }
            else if (rectTransform.anchoredPosition3D.y > MaxSizeDown)
            {
                rectTransform.anchoredPosition = new Vector3(rectTransform.anchoredPosition.x, MaxSizeDown);
            }
        }

        /// <summary>
        /// Stick input between -0.5 and 0.5 is ignored. Beyond that, the panel moves against the
        /// stick: with MoveSpeed 10 and x at 0.8, the x position drops by 8 per call. Bounding runs
        /// on every joystick call that gets past the popup check, even when nothing moved.
        /// </summary>
        public void LogicUpdate()
        {
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                if (XStaticBehaiour<UIManager>.Instance.PopupManager.WindowFirstName != UIPopupNames.Undefined)
                {
                    return;
                }

                if (Horizontal && !Singleton<TSInputManager>.Instance.PrimaryMovement.x.IsZero())
                {
                    if (Singleton<TSInputManager>.Instance.PrimaryMovement.x > 0.5f)
                    {
                        float add = Mathf.Abs(Singleton<TSInputManager>.Instance.PrimaryMovement.x);
                        anchoredPosition3D -= new Vector3(MoveSpeed * add, 0);
                    }
                    else if (Singleton<TSInputManager>.Instance.PrimaryMovement.x < -0.5f)
                    {
                        float add = Mathf.Abs(Singleton<TSInputManager>.Instance.PrimaryMovement.x);
                        anchoredPosition3D += new Vector3(MoveSpeed * add, 0);
                    }
                }

                if (Vertical && !Singleton<TSInputManager>.Instance.PrimaryMovement.y.IsZero())
                {
                    if (Singleton<TSInputManager>.Instance.PrimaryMovement.y > 0.5f)
                    {
                        float add = Mathf.Abs(Singleton<TSInputManager>.Instance.PrimaryMovement.y);
                        anchoredPosition3D -= new Vector3(0, MoveSpeed * add);
                    }
                    else if (Singleton<TSInputManager>.Instance.PrimaryMovement.y < -0.5f)
                    {
                        float add = Mathf.Abs(Singleton<TSInputManager>.Instance.PrimaryMovement.y);
                        anchoredPosition3D += new Vector3(0, MoveSpeed * add);
                    }
                }
                Bounding();
            }
        }

        /// <summary>
        /// Moves and bounds the same way as LogicUpdate, but reads the right stick and has no zero
        /// check.
        /// </summary>
        public void MovePadRightStickLogic()
        {
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                if (XStaticBehaiour<UIManager>.Instance.PopupManager.WindowFirstName != UIPopupNames.Undefined)
                {
                    return;
                }

                if (Horizontal)
                {
                    if (Singleton<TSInputManager>.Instance.RightPadMovement.x > 0.5f)
                    {
                        float add = Mathf.Abs(Singleton<TSInputManager>.Instance.RightPadMovement.x);
                        anchoredPosition3D -= new Vector3(MoveSpeed * add, 0);
                    }
                    else if (Singleton<TSInputManager>.Instance.RightPadMovement.x < -0.5f)
                    {
                        float add = Mathf.Abs(Singleton<TSInputManager>.Instance.RightPadMovement.x);
                        anchoredPosition3D += new Vector3(MoveSpeed * add, 0);
                    }
                }

                if (Vertical)
                {
                    if (Singleton<TSInputManager>.Instance.RightPadMovement.y > 0.5f)
                    {
                        float add = Mathf.Abs(Singleton<TSInputManager>.Instance.RightPadMovement.y);
                        anchoredPosition3D -= new Vector3(0, MoveSpeed * add);
                    }
                    else if (Singleton<TSInputManager>.Instance.RightPadMovement.y < -0.5f)
                    {
                        float add = Mathf.Abs(Singleton<TSInputManager>.Instance.RightPadMovement.y);
                        anchoredPosition3D += new Vector3(0, MoveSpeed * add);
                    }
                }
                Bounding();
            }
        }
    }
}
