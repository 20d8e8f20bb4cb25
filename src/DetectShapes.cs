namespace ObmeRix
{
    public enum DetectShapes
    {
        None = 0,    // 없음

        /// <summary>
        /// None is 0; Box, Circle and Arc are 1 to 3. The blank lines add no gaps.
        /// </summary>
        Box,        // 사각형

        Circle,     // 원

        Arc,        // 호
    }

}
