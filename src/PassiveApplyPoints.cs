/*
 * Apply points: TargetGround at 1 is the only choice besides None.
 */
namespace ObmeRix {
    public enum PassiveApplyPoints {
        None = 0,
        TargetGround,
    }
}
