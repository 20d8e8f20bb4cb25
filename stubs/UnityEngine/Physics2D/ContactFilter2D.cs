// Stand-in for UnityEngine.ContactFilter2D (Unity engine): which colliders a Physics2D query with a filter keeps
// (triggers, a layer mask, a z-depth range).
namespace UnityEngine
{
    public struct ContactFilter2D
    {
        public bool useTriggers;
        public bool useLayerMask;
        public bool useDepth;
        public LayerMask layerMask;
        public float minDepth;
        public float maxDepth;

        public bool isFiltering
        {
            get { return !useTriggers || useLayerMask || useDepth; }
        }

        public ContactFilter2D NoFilter()
        {
            useTriggers = true;
            useLayerMask = false;
            layerMask = Physics2D.AllLayers;
            useDepth = false;
            minDepth = float.NegativeInfinity;
            maxDepth = float.PositiveInfinity;
            return this;
        }

        public void SetLayerMask(LayerMask mask)
        {
            layerMask = mask;
            useLayerMask = true;
        }

        public void ClearLayerMask()
        {
            useLayerMask = false;
        }

        public void SetDepth(float minDepth, float maxDepth)
        {
            this.minDepth = minDepth;
            this.maxDepth = maxDepth;
            useDepth = true;
        }

        public void ClearDepth()
        {
            useDepth = false;
        }

        public bool IsFilteringTrigger(Collider2D collider)
        {
            return !useTriggers && collider.isTrigger;
        }

        public bool IsFilteringLayerMask(GameObject obj)
        {
            return useLayerMask && ((1 << obj.layer) & layerMask.value) == 0;
        }

        public bool IsFilteringDepth(GameObject obj)
        {
            if (!useDepth)
            {
                return false;
            }
            float z = obj.transform.position.z;
            return z < minDepth || z > maxDepth;
        }
    }
}
