namespace ObmeRix
{
    /// <summary>
    /// What makes a passive fire. None is 0 and means the passive has no trigger.
    /// </summary>
    public enum PassiveTriggers
    {
        None = 0,

        Activate,                       // 적용 즉시

        // 플레이어
        PlayerLevelUp,
        PlayerDamaged,
        PlayerDamagedCritical,
        PlayerHealed,
        PlayerChangeLife,
        PlayerChangeStat,
        PlayerChangeVitalResource,
        PlayerMoveToStage,
        PlayerOperateMapObject,

        // 공격
        AttackMonster,
        AttackMonsterCritical,
        AttackMonsterNonCritical,
        ExecuteAttack,
        MonsterDamaged,
        MonsterKill,
        RestoreMonsterVitalResource,

        // 기술
        CastSkill,
        RefreshCooldownSkill,

        // 버프
        AddBuffToPlayer,
        AddBuffStackToPlayer,
        RemoveBuffToPlayer,
        RemoveStateEffectToPlayer,
        AddBuffToMonster,
        AddBuffStackToMonster,
        RemoveBuffToMonster,
        ApplyBuffAttackToMonster,

        // 소모품, 유물, 재화
        TakePotion,
        UsePotion,
        EatFood,
        TakeRelicOperate,
        ThrowRelic,
        DestroyRelic,
        UseCurrency,
        RerollBuyItem,
    }
}
