namespace ObmeRix.UserInterface
{
    /// <summary>
    /// None is 0, so an unset slot is neither locked nor unlocked.
    /// </summary>
    public enum WearableSlotTypes
    {
        None,   // 없음
        Lock,   // 잠금
        Unlock, // 해금
    }
}
