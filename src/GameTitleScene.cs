using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// Title scene. GameTitleController starts the game from here: a profile whose character
    /// exists goes to the main scene, a new one to the prologue.
    /// </summary>
    public class GameTitleScene : XScene
    {
        protected override void OnCreateScene()
        {
            Log.MethodName();
        }

        protected override void OnEnterScene()
        {
            Log.MethodName();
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
            if (DetermineChangeScene("GameMain"))
            {
                ChangeScene("GameMain", "GameLoading");
            }
        }

        public void StartChangePrologueScene()
        {
            if (DetermineChangeScene("GamePrologue"))
            {
                ChangeScene("GamePrologue", "GameLoading");
            }
        }
    }
}
