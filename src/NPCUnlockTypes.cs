/*
 * Unlock conditions besides None: AfterMeet is 1, ConditionsMet 2.
 */
namespace ObmeRix {
    public enum NPCUnlockTypes {
        None = 0,
        AfterMeet,
        ConditionsMet,
    }
}
