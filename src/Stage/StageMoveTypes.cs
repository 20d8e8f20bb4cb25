/*
 * Ways of moving between stages, run, gate or death, after None.
 */
namespace ObmeRix.Stage
{
    /// <summary>
    /// StageMoveTypes
    /// </summary>
    public enum StageMoveTypes
    {
        None,
        Run,
        Gate,
        Death,
    }
}
