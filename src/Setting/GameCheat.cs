namespace ObmeRix.Setting
{
    /// <summary>
    /// Developer cheat switches. They are never stored, so every run starts with all of them off;
    /// only the developer panel turns them on.
    /// </summary>
    public class GameCheat
    {
        public bool InfinityDamage;             // 모든 공격으로 적을 처형
        public bool PercentDamage;              // 최대 생명력 비율 피해
        public bool FixedCritical;              // 항상 치명타
        public bool IgnorePassiveTriggerChance; // 패시브 발동 확률 무시
        public bool NotCostResoure;             // 자원 소모 없음
        public bool NoCooldownTime;             // 재사용 대기시간 없음
        public bool ReceiveDamageOnlyOne;       // 받는 피해 1
        public bool NotDead;                    // 죽지 않음
        public bool NotCrowdControl;            // 군중 제어 면역
        public bool DontDropItem;               // 아이템 드랍 없음
        public bool FullPotions;                // 물약 소모 없음
    }
}
