/*
 * Holds an intro screen that hides the cursor on entry and records the entry time. After a grace
 * period of BlockInputTimeOnInit seconds, a press of either UI submit button sends the game to the
 * title scene through the loading scene.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class GameEarlyAccessScene : XScene
    {
        // --- [ Attribute ] ---
        public float BlockInputTimeOnInit = 1f;

        // --- [ Computational ] ---
        private float _timeOnEnterScene;

        protected override void OnCreateScene()
        {
        }

        protected override void OnEnterScene()
        {
            // Update measures its input grace period from this timestamp.
            _timeOnEnterScene = Time.time;
            Singleton<CursorManager>.Instance.SetInvisible();
        }

        protected override void OnExitScene()
        {
        }

        protected override void OnDestroyScene()
        {
        }

        public void ChangeMainScene()
        {
            // Presses can repeat on later frames; DetermineChangeScene decides whether each one
            // actually changes the scene.
            if (DetermineChangeScene("GameTitle"))
            {
                ChangeScene("GameTitle", "GameLoading");
            }
        }

        private void Update()
        {
            // Example: entering at Time.time 10.0 with the default 1 second ignores every press
            // until Time.time reaches 11.0.
            if (Time.time < _timeOnEnterScene + BlockInputTimeOnInit)
            {
                return;
            }

            // When no input manager exists, the frame is skipped instead of reading buttons.
            if (Singleton<TSInputManager>.Instance != null)
            {
                if (Singleton<TSInputManager>.Instance.UISubmitButton.CheckState(ButtonStates.ButtonDown) ||
                    Singleton<TSInputManager>.Instance.UISubmit2Button.CheckState(ButtonStates.ButtonDown))
                {
                    ChangeMainScene();
                }
            }
        }
    }
}
