/*
 * Monster skill kinds: Elemental 1, Buff 2, Resistance 3.
 */
namespace ObmeRix {
    public enum MonsterSkillTypes {
        None = 0,
        Elemental,
        Buff,
        Resistance,
    }
}
