namespace ObmeRix
{
    /// <summary>
    /// The vital with the least current life comes first.
    /// </summary>
    public class LowestLifeVitalComparer : VitalComparer
    {
        public override int Compare(Vital x, Vital y)
        {
            return x.CurrentLife.CompareTo(y.CurrentLife);
        }
    }
}
