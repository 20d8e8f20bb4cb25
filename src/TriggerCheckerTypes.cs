namespace ObmeRix
{

    public enum TriggerCheckerTypes
    {
        /// <summary>
        /// FullPotion is 1 and EmptyPotion is 2. A zero field means None.
        /// </summary>
        None = 0,
        FullPotion,     // 포션이 가득 찼을 때
        EmptyPotion,    // 포션을 모두 사용했을 때
    }

}
