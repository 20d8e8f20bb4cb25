/*
 * Two directions besides None at 0: Next is 1 and Previous 2.
 */
namespace ObmeRix {
    public enum MoveDirections {
        None = 0,

        Next,
        Previous,
    }
}
