namespace ObmeRix
{
    public enum CharacterCamps
    {
        None = 0,

        /// <summary>
        /// None is 0, so an unset camp is none of Player (1), Monster (2) or Ally (3).
        /// </summary>
        Player,     // 플레이어
        Monster,    // 몬스터
        Ally,       // 아군
    }
}
