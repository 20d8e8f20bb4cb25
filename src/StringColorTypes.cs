namespace ObmeRix
{

    public enum StringColorTypes
    {
        /// <summary>
        /// Range through Value are 1 to 9. An unset field means None.
        /// </summary>
        None = 0,
        Range,              // 범위
        Increase,           // 상승
        Decrease,           // 하락
        PhysicalAttack,     // 물리 공격
        MagicAttack,        // 마법 공격
        Description,        // 설명

        /// <summary>
        /// Deactivate continues at 7 right after Description, despite the blank line.
        /// </summary>
        Deactivate,         // 비활성화
        ActivateRune,       // 활성화 룬
        Value,              // 수치
    }
}
