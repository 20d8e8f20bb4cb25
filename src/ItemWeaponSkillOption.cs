namespace ObmeRix
{
    /// <summary>
    /// 무기 전용 '주' 옵션: 고유 스킬 옵션
    /// </summary>
    public class ItemWeaponSkillOption
    {
        /// <summary>
        /// Holds the rolled values and their ranges for a weapon's own skill; each Min and Max pair
        /// bounds the rolled field after it.
        /// </summary>
        public SkillNames Name;
        public HitmarkNames HitmarkName;

        // 첫번째 타격의 데미지 계수 범위
        public float MinDamage1Ratio;
        public float MaxDamage1Ratio;
        public float Damage1Ratio;

        // 두번째 타격의 데미지 계수 범위
        public float MinDamage2Ratio;
        public float MaxDamage2Ratio;
        public float Damage2Ratio;

        // 버프 최소, 최대 시간
        public BuffNames BuffName;
        public float MinDuration;
        public float MaxDuration;
        public float Duration;
        public float Interval;
        public float MaxStack;

        // 스탯 (MinValue ~ MaxValue 사이의 값이 무작위로 선택됩니다)
        public StatNames StatName;
        public float PassiveStatMinValue;
        public float PassiveStatMaxValue;
        public float PassiveStatValue;

        public ItemWeaponSkillOption() { }
    }
}
