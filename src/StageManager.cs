using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// 스테이지 과련 시스템을 관리합니다.
    /// </summary>
    public class StageManager : Singleton<StageManager>
    {
        /// <summary>
        /// A plain field with no logic here. It stays false until a caller sets it.
        /// </summary>
        public bool IsLobbyStart;
    }
}
