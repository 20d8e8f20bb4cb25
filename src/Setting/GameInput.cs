using BeldeRen;

namespace ObmeRix.Setting
{
    /// <summary>
    /// Input locks. Character input drives the player character, UI input drives the popups and
    /// the HUD; BlockInput locks both. The locks are not stored: every run starts unlocked.
    /// </summary>
    public class GameInput
    {
        public bool IsBlockCharacterInput { get; private set; }

        public bool IsBlockUIInput { get; private set; }

        public void BlockCharacterInput()
        {
            IsBlockCharacterInput = true;
            Log.Info(LogTags.Input, "[Input] 캐릭터 입력을 막습니다.");
        }

        public void UnblockCharacterInput()
        {
            IsBlockCharacterInput = false;
            Log.Info(LogTags.Input, "[Input] 캐릭터 입력을 허용합니다.");
        }

        public void BlockUIInput()
        {
            IsBlockUIInput = true;
            Log.Info(LogTags.Input, "[Input] UI 입력을 막습니다.");
        }

        public void UnblockUIInput()
        {
            IsBlockUIInput = false;
            Log.Info(LogTags.Input, "[Input] UI 입력을 허용합니다.");
        }

        public void BlockInput()
        {
            BlockCharacterInput();
            BlockUIInput();
        }

        public void UnblockInput()
        {
            UnblockCharacterInput();
            UnblockUIInput();
        }

        /// <summary>
        /// Lifts every lock, as at the start of a run.
        /// </summary>
        public void ResetInput()
        {
            IsBlockCharacterInput = false;
            IsBlockUIInput = false;
        }
    }
}
