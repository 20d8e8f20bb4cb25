// Stand-in for UnityEngine.EventSystems.AbstractEventData (Unity UI package): the "used" flag that
// a handler sets to tell the sender the event was consumed.
namespace UnityEngine.EventSystems
{
    public abstract class AbstractEventData
    {
        protected bool m_Used;

        public virtual bool used
        {
            get { return m_Used; }
        }

        public virtual void Reset()
        {
            m_Used = false;
        }

        public virtual void Use()
        {
            m_Used = true;
        }
    }
}
