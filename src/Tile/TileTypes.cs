namespace ObmeRix.Tile
{
    /// <summary>
    /// Platform and Platform2 both block from below by default, but their notes differ on when a
    /// jump from underneath can pass.
    /// </summary>
    public enum TileTypes
    {
        None,
        Platform,       // 낮은 벽, 점프해서 통과 가능 ( 캐릭터가 다리보다 키가 크면 아래에서 점프로 통과불가 )
        Platform2,      // 낮은 벽, 점프해서 통과 가능 ( 통과는 무조건 가능, 일정 위치에서 충돌체 활성화 )
        /// <summary>
        /// Oneway lets a jump from below pass through.
        /// </summary>
        Oneway,         // 아래에서 점프로 통과 가능
        Ladder,
    }
}
