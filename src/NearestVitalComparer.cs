namespace ObmeRix
{
    /// <summary>
    /// The vital closest to Position comes first.
    /// </summary>
    public class NearestVitalComparer : VitalComparer
    {
        public override int Compare(Vital x, Vital y)
        {
            return GetDistance(x).CompareTo(GetDistance(y));
        }
    }
}
