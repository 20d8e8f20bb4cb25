namespace ObmeRix
{
    /// <summary>
    /// There is no None member, so Unlearned is 0 and is what a default or unset value reads as.
    /// </summary>
    public enum UISkillState
    {
        Unlearned,          // 미습득
        Unlearnable,        // 습득불가
        Learnable,          // 습득가능
        AllLearned,         // 전부 습득

        None,
        Learned,
    }
}
