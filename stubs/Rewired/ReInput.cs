// Stand-in for Rewired.ReInput (Rewired input plugin): the entry to players and controllers. The stand-in has
// one player (id 0) with the keyboard and mouse, no joysticks, and rolls each player's input at
// UnityEngine.Engine.FrameStarted. The last active controller is the keyboard the stand-in input comes from.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public static class ReInput
    {
        private static readonly PlayerHelper s_players = new PlayerHelper();
        private static readonly ControllerHelper s_controllers = new ControllerHelper();

        public static PlayerHelper players
        {
            get
            {
                EnsureFrameHook();
                return s_players;
            }
        }

        public static ControllerHelper controllers
        {
            get
            {
                EnsureFrameHook();
                return s_controllers;
            }
        }

        /// <summary>Subscribing again is harmless and keeps input rolling if the frame driver was reset.</summary>
        internal static void EnsureFrameHook()
        {
            Engine.FrameStarted -= OnFrameStarted;
            Engine.FrameStarted += OnFrameStarted;
        }

        /// <summary>Stand-in reset (not Rewired API), for UnityEngine.Engine.Reset: every player's buttons
        /// and axes back to released / 0.</summary>
        internal static void ResetState()
        {
            IList<Player> players = s_players.GetPlayers();
            for (int i = 0; i < players.Count; i++)
            {
                players[i].ResetInput();
            }
        }

        private static void OnFrameStarted()
        {
            IList<Player> players = s_players.GetPlayers();
            for (int i = 0; i < players.Count; i++)
            {
                players[i].RollFrame();
            }
        }

        /// <summary>Stand-in for Rewired.ReInput.PlayerHelper.</summary>
        public sealed class PlayerHelper
        {
            private readonly List<Player> _players = new List<Player>();

            internal PlayerHelper()
            {
                _players.Add(new Player(0));
            }

            /// <summary>The player with that id, or null.</summary>
            public Player GetPlayer(int playerId)
            {
                for (int i = 0; i < _players.Count; i++)
                {
                    if (_players[i].id == playerId)
                    {
                        return _players[i];
                    }
                }
                Debug.LogError("Rewired: no player has id " + playerId + ".");
                return null;
            }

            public IList<Player> GetPlayers()
            {
                return _players.AsReadOnly();
            }
        }

        /// <summary>Stand-in for Rewired.ReInput.ControllerHelper.</summary>
        public sealed class ControllerHelper
        {
            private readonly Keyboard _keyboard = new Keyboard();
            private readonly Mouse _mouse = new Mouse();
            private readonly List<Controller> _controllers = new List<Controller>();

            internal ControllerHelper()
            {
                _controllers.Add(_keyboard);
                _controllers.Add(_mouse);
            }

            public IList<Controller> Controllers
            {
                get { return _controllers.AsReadOnly(); }
            }

            public Controller GetLastActiveController()
            {
                return _keyboard;
            }

            public ControllerType GetLastActiveControllerType()
            {
                return GetLastActiveController().type;
            }
        }
    }
}
