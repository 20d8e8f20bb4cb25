/*
 * Names what damage is linked to: attack, attacker or target life and resource, resource cost,
 * recovery on hit, armor or cooldown.
 */
namespace ObmeRix {
    public enum LinkedDamageTypes {
        None,
        Attack,
        CurrentLifeOfAttacker,
        MaxLifeOfAttacker,
        CurrentResourceOfAttacker,
        MaxResourceOfAttacker,
        CurrentLifeOfTarget,
        MaxLifeOfTarget,
        CurrentResourceOfTarget,
        MaxResourceOfTarget,
        ResourceCost,
        ResourceRecoveryOnHit,
        ArmorOfAttacker,
        SkillCooldownTime,
    }
}
