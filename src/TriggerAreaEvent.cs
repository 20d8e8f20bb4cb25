/*
 * Base class for area events. It holds the initialized and active flags that TriggerArea reads,
 * invokes the OnEnter and OnExit UnityEvents, and exposes the selected profile and character to
 * subclasses. Subclasses override Initialize to decide whether and when to call Activate. Only
 * base.Initialize sets IsInitialized.
 */
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// 트리거 이벤트를 관리합니다.
    /// </summary>
    public class TriggerAreaEvent : XBehaviour
    {
        public UnityEvent OnEnter;
        public UnityEvent OnExit;

        public bool IsInitialized { get; private set; }
        public bool IsActive { get; private set; }

        public virtual TriggerAreaEventTypes Type { get; } = TriggerAreaEventTypes.None;

        /// <summary>
        /// Evaluated on every access, so it reflects whichever profile is selected at that moment.
        /// </summary>
        protected VProfile ProfileInfo => GameApp.GetSelectedProfile();

        public ObmeRix.Data.VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

        public virtual void Initialize()
        {
            IsInitialized = true;
        }

        public virtual void OnAreaEnter()
        {
            if (OnEnter != null)
            {
                OnEnter.Invoke();
            }
        }

        public virtual void OnAreaExit()
        {
            if (OnExit != null)
            {
                OnExit.Invoke();
            }
        }

        protected virtual void Activate()
        {
            IsActive = true;
            Log.Info(LogTags.AreaEvent, "{0} 영역 이벤트를 활성화합니다.", Type);
        }

        protected virtual void Deactivate()
        {
            IsActive = false;
            Log.Info(LogTags.AreaEvent, "{0} 영역 이벤트를 비활성화합니다.", Type);
        }

        public enum TriggerAreaEventTypes
        {
            None = 0,
            Battle,
            Boss,
            CameraBoundary,
            Quest,
            Stage,
            Wave,
            Ally,
            Timeline,
            DemoExit,
            /// <summary>
            /// The implicit values run from Battle = 1 through DemoExit = 9, so the explicit 10
            /// continues the sequence without a gap.
            /// </summary>
            Tutorial = 10,
        }
    }
}
