namespace ObmeRix.Stage
{
    /// <summary>
    /// MapIconTypes
    /// </summary>
    public enum MapIconTypes
    {
        /// <summary>
        /// None is 0 and its note calls it a normal field, while Field is a separate member with
        /// value 2.
        /// </summary>
        None,           // 일반 필드

        Village,        // 마을
        Field,          // 필드
        dungeon,        // 지하던전
    }
}
