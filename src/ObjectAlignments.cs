/*
 * Alignment choices besides None: Center 1, Left 2, Right 3.
 */
namespace ObmeRix {
    public enum ObjectAlignments {
        None = 0,

        Center,

        Left,
        Right,
    }
}
