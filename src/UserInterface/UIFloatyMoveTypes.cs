/*
 * Floating UI motion types, Velocity and Jump, after a None default.
 */
namespace ObmeRix.UserInterface
{
    public enum UIFloatyMoveTypes
    {
        None,

        Velocity,       // 곡선
        Jump,           // 포물선
    }
}
