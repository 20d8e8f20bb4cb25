/*
 * Supplies a new NearestVitalComparer each time Comparer is read.
 */
namespace ObmeRix
{
    public class NearestVitalDetector : IVitalDetector
    {
        public override VitalComparer Comparer
        {
            get
            {
                return new NearestVitalComparer();
            }
        }
    }
}
