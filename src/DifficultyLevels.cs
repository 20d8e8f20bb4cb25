namespace ObmeRix
{
    // 난이도
    public enum DifficultyLevels
    {
        None,                   // 없음

        /// <summary>
        /// Adventure is 1 and HorriblePain 4, rising in the listed order of hardness.
        /// </summary>
        Adventure,              // 모험자 : 초보 오브 초보
        Nightmare,              // 악몽 : Hard
        Hell,                   // 지옥 : Hard Hard
        HorriblePain            // 고통 : Hard Hard Hard
    }
}
