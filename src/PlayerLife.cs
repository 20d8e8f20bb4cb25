/*
 * Player life with no behavior beyond the base Life class.
 */
namespace ObmeRix
{
    public class PlayerLife : Life
    {

    }
}
