namespace ObmeRix
{
    /// <summary>
    /// The vital farthest from Position comes first.
    /// </summary>
    public class FarthestVitalComparer : VitalComparer
    {
        public override int Compare(Vital x, Vital y)
        {
            return GetDistance(y).CompareTo(GetDistance(x));
        }
    }
}
