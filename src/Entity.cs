/*
 * Unity behaviour that carries a system identifier and can be given a freshly issued one.
 */
using BeldeRen;

namespace ObmeRix
{
    public class Entity : XBehaviour
    {
        public SID SID;

        /// <summary>
        /// Replaces any current SID with the next one issued by SID.Generate, so identifiers issued
        /// before stay distinct.
        /// </summary>
        public void Generate()
        {
            SID = SID.Generate();
            Log.Info(LogTags.Vital, "{0}, 새로운 SID를 설정합니다. {1}", this.GetHierarchyName(), SID.ToString());
        }

    }
}
