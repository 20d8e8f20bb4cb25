/*
 * Represents one input action as a button: at construction it looks up the keyboard and joystick
 * keys mapped to the action from the TSInputManager singleton, then starts a state machine in Off.
 * Input code calls TriggerButtonDown, TriggerButtonPressed and TriggerButtonUp, and each of them
 * either moves the state machine or, when a matching delegate was supplied, calls that delegate
 * instead. The down and up triggers stamp unscaled time, which the TimeSince and Recently queries
 * read back.
 */
using Rewired;
using System;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 개별적인 버튼.
    /// 1개의 액션에 어떤 키가 어떻게 맵핑되어 있는지 저장함.
    /// 버튼은 키보드 키와 패드 키를 검색해서 매칭함.
    /// </summary>
    public class TSInputButton
    {
        public string ButtonID;

        public List<string> KeyboardKeys;

        public List<string> JoystickKeys;

        public delegate void ButtonDownMethodDelegate();

        public delegate void ButtonPressedMethodDelegate();

        public delegate void ButtonUpMethodDelegate();

        public ButtonDownMethodDelegate ButtonDownMethod;

        public ButtonPressedMethodDelegate ButtonPressedMethod;

        public ButtonUpMethodDelegate ButtonUpMethod;

        /// <summary>
        /// Both stamps start at 0, so before the first trigger TimeSinceLastButtonDown equals
        /// Time.unscaledTime itself.
        /// </summary>
        protected float _lastButtonDownAt;

        protected float _lastButtonUpAt;

        public TSStateMachine<ButtonStates> State { get; protected set; }

        /// <summary>
        /// Uses unscaled time, so the measurement keeps running while Time.timeScale is 0 or
        /// slowed; pressing at 10.0 and reading at 10.3 gives 0.3.
        /// </summary>
        public float TimeSinceLastButtonDown
        {
            get
            {
                return Time.unscaledTime - _lastButtonDownAt;
            }
        }

        public float TimeSinceLastButtonUp
        {
            get
            {
                return Time.unscaledTime - _lastButtonUpAt;
            }
        }

        /// <summary>
        /// The check is inclusive: with a press 0.3 seconds ago, ButtonDownRecently(0.3) and
        /// ButtonDownRecently(0.5) are true and ButtonDownRecently(0.2) is false.
        /// </summary>
        public bool ButtonDownRecently(float time)
        {
            return TimeSinceLastButtonDown <= time;
        }

        public bool ButtonUpRecently(float time)
        {
            return TimeSinceLastButtonUp <= time;
        }

        public TSInputButton(
            string buttonID,
            ButtonDownMethodDelegate btnDown = null,
            ButtonPressedMethodDelegate btnPressed = null,
            ButtonUpMethodDelegate btnUp = null)
        {
            ButtonID = buttonID;
            ButtonDownMethod = btnDown;
            ButtonUpMethod = btnUp;
            ButtonPressedMethod = btnPressed;

            // Keys are loaded before the log below reads them, and the state machine is set to Off
            // so CheckState has a state before any trigger arrives.
            SetupKeys();

            State = new TSStateMachine<ButtonStates>(false);
            State.ChangeState(ButtonStates.Off);

            Log.Info(LogTags.Input, "Create Button {0}. Keyboard: {1}, Joystick: {2}",
                ButtonID, KeyboardKeys.GetString(false), JoystickKeys.GetString(false));
        }

        /// <summary>
        /// Mouse shares the keyboard list; returns the first mapped key, or null when the list is
        /// null or empty or the controller type is none of keyboard, mouse or joystick.
        /// </summary>
        public string GetKey(ControllerType controllerType)
        {
            switch (controllerType)
            {
                case ControllerType.Keyboard:
                case ControllerType.Mouse:
                    if (KeyboardKeys != null && KeyboardKeys.Count > 0)
                    {
                        return KeyboardKeys[0];
                    }
                    break;
                case ControllerType.Joystick:
                    if (JoystickKeys != null && JoystickKeys.Count > 0)
                    {
                        return JoystickKeys[0];
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Uses the same selection as GetKey, but hands back the button's own list object rather
        /// than a copy, so changes made by the caller alter this button's keys.
        /// </summary>
        public List<string> GetKeys(ControllerType controllerType)
        {
            switch (controllerType)
            {
                case ControllerType.Keyboard:
                case ControllerType.Mouse:
                    if (KeyboardKeys != null && KeyboardKeys.Count > 0)
                    {
                        return KeyboardKeys;
                    }
                    break;
                case ControllerType.Joystick:
                    if (JoystickKeys != null && JoystickKeys.Count > 0)
                    {
                        return JoystickKeys;
                    }
                    break;
            }

            return null;
        }

        /// <summary>
        /// Requires the TSInputManager singleton to be available; each call replaces both lists
        /// with fresh lookups for ButtonID.
        /// </summary>
        public void SetupKeys()
        {
            Log.Info(LogTags.Input, "{0} 액션의 키보드 버튼을 불러옵니다.", ButtonID.ToSelectString());
            KeyboardKeys = Singleton<TSInputManager>.Instance.GetElementMapsWithAction(ControllerType.Keyboard, ButtonID);

            Log.Info(LogTags.Input, "{0} 액션의 패드 버튼을 불러옵니다.", ButtonID.ToSelectString());
            JoystickKeys = Singleton<TSInputManager>.Instance.GetElementMapsWithAction(ControllerType.Joystick, ButtonID);

            Log.Info(LogTags.Input, "{0} 액션의 버튼을 불러왔습니다. Keyboard:{1}, Joystick:{2}",
                ButtonID.ToSelectString(), KeyboardKeys.GetString(true), JoystickKeys.GetString(true));
        }

        public bool CheckState(ButtonStates state)
        {
            if (State.CurrentState == state)
            {
                return true;
            }

            return false;
        }

        public bool CheckState(ButtonStates state1, ButtonStates state2)
        {
            if (State.CurrentState == state1 || State.CurrentState == state2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The timestamp is written first, so a delegate sees TimeSinceLastButtonDown near 0. When
        /// ButtonDownMethod is set the state machine is not changed, so CheckState(ButtonDown)
        /// stays false for that press.
        /// </summary>
        public virtual void TriggerButtonDown()
        {
            _lastButtonDownAt = Time.unscaledTime;

            if (ButtonDownMethod == null)
            {
                State.ChangeState(ButtonStates.ButtonDown);
            }
            else
            {
                ButtonDownMethod();
            }

            Log.Progress(LogTags.Input, "{0} Button Down. Keyboard: {1}, Joystick: {2}",
                ButtonID.ToColorString(Color.white), KeyboardKeys.GetString(false), JoystickKeys.GetString(false));
        }

        /// <summary>
        /// Unlike down and up, this records no timestamp; it only moves to ButtonPressed or calls
        /// ButtonPressedMethod.
        /// </summary>
        public virtual void TriggerButtonPressed()
        {
            if (ButtonPressedMethod == null)
            {
                State.ChangeState(ButtonStates.ButtonPressed);
            }
            else
            {
                ButtonPressedMethod();
            }


            Log.Progress(LogTags.Input, "{0} Button Pressed. Keyboard: {1}, Joystick: {2}",
                ButtonID.ToColorString(Color.white), KeyboardKeys.GetString(false), JoystickKeys.GetString(false));

        }

        /// <summary>
        /// Mirrors TriggerButtonDown: it stamps the up time first, then either changes the state to
        /// ButtonUp or calls ButtonUpMethod alone.
        /// </summary>
        public virtual void TriggerButtonUp()
        {
            _lastButtonUpAt = Time.unscaledTime;

            if (ButtonUpMethod == null)
            {
                State.ChangeState(ButtonStates.ButtonUp);
            }
            else
            {
                ButtonUpMethod();
            }

            Log.Progress(LogTags.Input, "{0} Button Up. Keyboard: {1}, Joystick: {2}",
                ButtonID.ToColorString(Color.white), KeyboardKeys.GetString(false), JoystickKeys.GetString(false));
        }
    }
}
