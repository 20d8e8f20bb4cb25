namespace ObmeRix
{
    public enum TriggerTypes
    {
        /// <summary>
        /// The values are implicit, starting from None. HighestBaseStat is 19, and the tagged
        /// entries that follow take 20 and 21. Inserting above them shifts those values in any
        /// stored data.
        /// </summary>
        None = 0,
        UseGold,                        // 골드 사용시
        AddGold,                        // 골드 획득시
        AddPotion,                      // 포션 획득시
        DropPotion,                     // 포션 사용시
        HitmarkAttack,                  // Attack Hit
        AddStatForLostLife,			    // 유실된 생명력 by 수치
        AddStatForPowerSkillCooldownCount,			    // 강화 스킬 사용 횟수에 따른 수치
        AddSkillPoint,					// 스킬 포인트 획득시 수치 획득
        IncreaseDamageRatioForStat,	    // 스텟에 따라 스킬의 데미지 비율 증가
        IncreaseStatForSynergyCount,	// 시너지 발동 갯수에 따른 수치
        IncreaseStatForMagicMoreRelicCount,   // 유물의 갯수에 따른 추가 수치
        IncreaseStatForCurrentGold,		    // 현재 보유중인 골드에 따른 추가 수치
        IncreaseStatByStackForUseGold,		// 현재 Stack에 따른 감소
        Invulnerable,			        // 특정 시간 무적
        MaxStackHitmarkAttack,	        // 특정 스택 이상일때 발동
        PlayerReduceCooldownUsingSkill,       // 스킬 사용시 스킬 쿨타임 초기화
        PlayerReduceCooldownUsingPowerSkill,  // 강화 스킬 사용시 다른 강화 스킬의 쿨타임 초기화
        RefreshLevelByResource,               // [Obj] 레벨 갱신 by 자원
        HighestBaseStat,			    // 많은 기초 능력치 Up
        ReturnFoodPrice,          // [4-4 Buchalu] 보스 보상 골드(먹을거) 환급

        /// <summary>
        /// The blank line reserves nothing: ReturnRerollPrice is 21, directly after ReturnFoodPrice
        /// at 20.
        /// </summary>
        ReturnRerollPrice,        // [5 Kingdom] 확정보상 리롤 비용 환급
    }
}
