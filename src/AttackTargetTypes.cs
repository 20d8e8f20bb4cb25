namespace ObmeRix
{
    /// <summary>
    /// Which vitals an attack entity hits.
    /// </summary>
    public enum AttackTargetTypes
    {
    }
}
