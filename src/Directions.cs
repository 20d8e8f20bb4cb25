namespace ObmeRix
{
    public enum Directions
    {
        None = 0,    // 없음

        /// <summary>
        /// None is 0; Left, Right, Up and Down are 1 to 4.
        /// </summary>
        Left,       // 왼쪽
        Right,      // 오른쪽
        Up,         // 위
        Down,       // 아래
    }
}
