// Stand-in for Rewired.Player (Rewired input plugin): one player's actions read by name. The stand-in's input
// comes through PressButton / SetAxis (stand-in members, not Rewired API): they take effect at the
// next UnityEngine.Engine.FrameStarted, when ReInput rolls every player's "this frame" and "last frame"
// states, so GetButtonDown / GetButtonUp are true for exactly one frame.
using System;
using System.Collections.Generic;

namespace Rewired
{
    public sealed class Player
    {
        private sealed class ButtonState
        {
            public bool Held;
            public bool Previous;
            public bool PressPending;
        }

        private readonly int _id;
        private readonly ControllerHelper _controllers;
        private readonly Dictionary<string, ButtonState> _buttons = new Dictionary<string, ButtonState>();
        private readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        private readonly Dictionary<string, float> _pendingAxes = new Dictionary<string, float>();

        internal Player(int id)
        {
            _id = id;
            _controllers = new ControllerHelper();
        }

        public int id
        {
            get { return _id; }
        }

        public ControllerHelper controllers
        {
            get { return _controllers; }
        }

        /// <summary>True while the action is held this frame.</summary>
        public bool GetButton(string actionName)
        {
            ButtonState state = Find(actionName);
            return state != null && state.Held;
        }

        /// <summary>True on the one frame the action went from released to held.</summary>
        public bool GetButtonDown(string actionName)
        {
            ButtonState state = Find(actionName);
            return state != null && state.Held && !state.Previous;
        }

        /// <summary>True on the one frame the action went from held to released.</summary>
        public bool GetButtonUp(string actionName)
        {
            ButtonState state = Find(actionName);
            return state != null && !state.Held && state.Previous;
        }

        public float GetAxis(string actionName)
        {
            float value;
            if (actionName != null && _axes.TryGetValue(actionName, out value))
            {
                return value;
            }
            return 0f;
        }

        #region stand-in input (not Rewired API)

        /// <summary>The action is down on the next frame and released on the frame after.</summary>
        public void PressButton(string actionName)
        {
            GetOrAdd(actionName).PressPending = true;
            ReInput.EnsureFrameHook();
        }

        /// <summary>The axis reads value from the next frame on.</summary>
        public void SetAxis(string actionName, float value)
        {
            if (actionName == null)
            {
                throw new ArgumentNullException(nameof(actionName));
            }
            _pendingAxes[actionName] = value;
            ReInput.EnsureFrameHook();
        }

        /// <summary>Start of a frame: last frame's states become "previous", pending input becomes current.</summary>
        internal void RollFrame()
        {
            foreach (ButtonState state in _buttons.Values)
            {
                state.Previous = state.Held;
                state.Held = state.PressPending;
                state.PressPending = false;
            }
            foreach (KeyValuePair<string, float> axis in _pendingAxes)
            {
                _axes[axis.Key] = axis.Value;
            }
            _pendingAxes.Clear();
        }

        internal void ResetInput()
        {
            _buttons.Clear();
            _axes.Clear();
            _pendingAxes.Clear();
        }

        private ButtonState Find(string actionName)
        {
            ButtonState state;
            if (actionName != null && _buttons.TryGetValue(actionName, out state))
            {
                return state;
            }
            return null;
        }

        private ButtonState GetOrAdd(string actionName)
        {
            if (actionName == null)
            {
                throw new ArgumentNullException(nameof(actionName));
            }
            ButtonState state;
            if (!_buttons.TryGetValue(actionName, out state))
            {
                state = new ButtonState();
                _buttons.Add(actionName, state);
            }
            return state;
        }

        /// <summary>Stand-in for Rewired.Player.ControllerHelper: the controllers assigned to this player
        /// (the stand-in keyboard and mouse) and their maps.</summary>
        public sealed class ControllerHelper
        {
            private readonly MapHelper _maps = new MapHelper();

            /// <summary>Raised when a controller is assigned to the player (the stand-in never changes
            /// assignments after start).</summary>
            public event Action<ControllerAssignmentChangedEventArgs> ControllerAddedEvent;

            /// <summary>Raised when a controller is removed from the player.</summary>
            public event Action<ControllerAssignmentChangedEventArgs> ControllerRemovedEvent;

            public MapHelper maps
            {
                get { return _maps; }
            }

            /// <summary>Stand-in for Rewired.Player.ControllerHelper.MapHelper: looks up the element maps
            /// bound to an action. Rewired reads its maps from the Input Manager's editor data, which is not
            /// part of src, so the stand-in player has none and every lookup finds no element.</summary>
            public sealed class MapHelper
            {
                internal MapHelper()
                {
                }

                /// <summary>Clears results, adds the button maps bound to the action and returns their count.</summary>
                public int GetButtonMapsWithAction(ControllerType controllerType, int controllerId, string actionName, bool skipDisabledMaps, List<ActionElementMap> results)
                {
                    if (results != null)
                    {
                        results.Clear();
                    }
                    return 0;
                }

                /// <summary>Clears results, adds the axis maps bound to the action and returns their count.</summary>
                public int GetAxisMapsWithAction(ControllerType controllerType, int controllerId, string actionName, bool skipDisabledMaps, List<ActionElementMap> results)
                {
                    if (results != null)
                    {
                        results.Clear();
                    }
                    return 0;
                }
            }
        }

        #endregion
    }
}
