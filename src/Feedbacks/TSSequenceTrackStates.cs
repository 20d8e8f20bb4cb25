/*
 * Three track states, Idle, Down and Up, with Idle as zero.
 */
namespace ObmeRix.Feedbacks
{
    public enum TSSequenceTrackStates
    {
        Idle,
        Down,
        Up,
    }
}
