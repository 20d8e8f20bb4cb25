namespace ObmeRix
{
    /// <summary>
    /// The vital with the most current life comes first.
    /// </summary>
    public class HighestLifeVitalComparer : VitalComparer
    {
        public override int Compare(Vital x, Vital y)
        {
            return y.CurrentLife.CompareTo(x.CurrentLife);
        }
    }
}
