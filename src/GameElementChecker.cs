/*
 * Extension predicate that marks which game elements count as magical.
 */
namespace ObmeRix
{
    //================================================
    /// <summary>
    /// 속성 체크.
    /// </summary>
    public static class GameElementChecker
    {
        /// <summary>
        /// Seven named elements are magical; every other element value returns false.
        /// </summary>
        public static bool IsMagical(this GameElements element)
        {
            switch (element)
            {
                case GameElements.Fire:
                case GameElements.Frost:
                case GameElements.Lightning:
                case GameElements.Water:
                case GameElements.Earth:
                case GameElements.Wind:
                case GameElements.Magic:
                    return true;
            }
            return false;
        }
    }
}
