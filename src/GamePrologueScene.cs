/*
 * Prologue scene that blocks UI input and starts a timer on entry. When DealyTimeForChangeScene
 * (12 by default) runs out, input is unblocked and the scene moves to GameMain through GameLoading
 * if allowed.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class GamePrologueScene : XScene
    {
        /// <summary>
        /// Guards StartChangeMainScene, so a second call, whether from entry or elsewhere, cannot
        /// start a second timer or block input again.
        /// </summary>
        private bool _isStarted;

        public float DealyTimeForChangeScene = 12f;

        protected override void OnCreateScene()
        {
            Log.MethodName();
        }

        protected override void OnEnterScene()
        {
            Log.MethodName();

            StartChangeMainScene();
        }

        protected override void OnExitScene()
        {
            Log.MethodName();
        }

        protected override void OnDestroyScene()
        {
            Log.MethodName();
        }

        public void StartChangeMainScene()
        {
            if (_isStarted)
            {
                return;
            }
            _isStarted = true;

            Singleton<ObmeRix.Setting.GameSetting>.Instance.Input.BlockUIInput();


            // 신 변경 타이머
            CoroutineNextTimer(DealyTimeForChangeScene, ChangeMainScene);
        }

        private void ChangeMainScene()
        {
            // Input is unblocked before the scene check, so it comes back even if the change is
            // refused.
            Singleton<ObmeRix.Setting.GameSetting>.Instance.Input.UnblockUIInput();

            if (DetermineChangeScene("GameMain"))
            {
                ChangeScene("GameMain", "GameLoading");
            }
        }
    }
}
