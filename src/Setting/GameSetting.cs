namespace ObmeRix.Setting
{
    public class GameSetting : Singleton<GameSetting>
    {
        // 게임 설정(Setting) 용 데이터 클래스
        public GameAudio Audio = new GameAudio(); // 오디오 설정
        public GameLanguage Language = new GameLanguage(); // 언어 설정
        public GameVideo Video = new GameVideo(); // 비디오 설정
        public GameInput Input = new GameInput(); // 입력 설정
        public GameCheat Cheat = new GameCheat(); // 치트 설정
        public GameStatistics Statistics = new GameStatistics(); // 통계 설정
        public GamePlay Play = new GamePlay(); // 플레이 설정

        /// <summary>
        /// Audio, language, video and play settings are loaded. Input is reset and statistics are
        /// cleared on every call instead of being loaded.
        /// </summary>
        public void Setup()
        {
            Audio.Load(); // 오디오 설정 로드
            Language.Load(); // 언어 설정 로드
            Video.Load(); // 비디오 설정 로드

            Input.ResetInput(); // 입력 설정 초기화

            Statistics.Clear(); // 통계 설정 초기화

            Play.Load(); // 게임플레이 설정 로드
        }

    }
}
