/*
 * Eight movement directions, cardinal then diagonal, after None at zero.
 */
namespace ObmeRix
{
    public enum UIMoveArrow
    {
        None,
        Up,
        Down,
        Left,
        Right,
        LeftUp,
        LeftDown,
        RightUp,
        RightDown,
    }
}
