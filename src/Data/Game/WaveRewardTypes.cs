namespace ObmeRix.Data.Game
{
    /// <summary>
    /// 몬스터 웨이브(MonsterWave.RewardType)의 보상 종류.
    /// </summary>
    public static class WaveRewardTypes
    {
        /// <summary>
        /// 보상이 캐릭터(처치한 몬스터 각자의 드랍)인 웨이브. 이 웨이브의 몬스터는 스테이지의 몬스터처럼
        /// 스테이지 완료 조건(생성 수 = 제거 수)에 들어갑니다.
        /// </summary>
        public const DropSpawnerNames Character = DropSpawnerNames.Monster;
    }
}
