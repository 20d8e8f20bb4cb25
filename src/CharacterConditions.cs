namespace ObmeRix
{
    public enum CharacterConditions
    {
        /// <summary>
        /// Every value is explicit, 0 to 7, so reordering lines keeps each condition's number.
        /// </summary>
        Normal = 0,             // 평상시
        ControlledMovement = 1, // 의도적인 움직임
        Frozen = 2,             // 움직임 기어이 고정(스턴 임시)
        Paused = 3,             // 일시정지
        Dead = 4,               // 사망
        Stunned = 5,            // 기절
        Grabbed = 6,            // 붙잡힌 상태
        Snared = 7,             // 구속

        DisableOnDying = 8,
    }
}
