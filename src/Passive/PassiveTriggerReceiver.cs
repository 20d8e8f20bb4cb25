using BeldeRen;

namespace ObmeRix.Passive
{
    /// <summary>
    /// Listens for one passive trigger on behalf of a passive. A subclass registers for the event
    /// that stands for its trigger and, when it fires, calls TryExecute and then Execute. The
    /// passive it serves (Checker) holds the data and does the checks and the effects.
    /// </summary>
    public abstract class PassiveTriggerReceiver : XBehaviour
    {
        private bool _isRegistered;

        protected abstract PassiveTriggers Trigger { get; }

        public PassiveEntity Checker { get; private set; }

        public void Setup(PassiveEntity checker)
        {
            Checker = checker;

            if (!_isRegistered)
            {
                _isRegistered = true;
                Register();
            }
        }

        public void Release()
        {
            if (_isRegistered)
            {
                _isRegistered = false;
                Unregister();
            }

            Checker = null;
        }

        protected override void OnRelease()
        {
            base.OnRelease();

            Release();
        }

        protected virtual void Register()
        {
            Log.Info(LogTags.PassiveTrigger, "패시브 트리거({0})를 등록합니다. {1}", Trigger.ToLogString(), GetHierarchyName());
        }

        protected virtual void Unregister()
        {
            Log.Info(LogTags.PassiveTrigger, "패시브 트리거({0})를 등록 해제합니다. {1}", Trigger.ToLogString(), GetHierarchyName());
        }

        /// <summary>
        /// The base passes while the passive is active, rolls its chance and is not held by its
        /// application limit.
        /// </summary>
        public virtual bool TryExecute()
        {
            return Checker != null && Checker.CheckTrigger();
        }

        protected bool CheckConditions(object context)
        {
            return Checker != null && Checker.CheckConditions();
        }

        protected void Execute()
        {
            Checker?.Execute();
        }
    }
}
