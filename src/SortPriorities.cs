/*
 * Sort orders, numbered implicitly from Nearest at 1 to NotShuffleDeck at 5.
 */
namespace ObmeRix
{
    public enum SortPriorities
    {
        None = 0,
        Nearest,
        Farthest,
        Randomly,
        Deck,
        NotShuffleDeck,
    }
}
