/*
 * A stage-exit marker that shows itself and its interaction UI only in the stage the profile last
 * recorded, and that starts locked in battle and boss stages. OnStart and later re-enables cache
 * the owning stage from the nearest parent StageSystem. Initialization reads that cached value to
 * decide both lock and visibility. Locking turns off the trigger area and physics; unlocking turns
 * them back on and adds an arrow minimap icon. It can be selected but never operated, and hitting
 * a platform freezes it in place.
 */
namespace ObmeRix
{
    using System.Text;
    using BeldeRen;
    using UnityEngine;

    public class Milestone : InteractionObject
    {
        public Destinations Destination;
        public Directions Direction;

        public Stage.AreaNames AnotherAreaName;
        public Stage.StageNames AnotherStageName;
        public string AnotherAreaNameString;
        public string AnotherStageNameString;

        public TriggerArea TriggerArea;

        public bool BlockSetPositionInRange;

        private readonly StringBuilder _stringBuilder = new StringBuilder();

        private Stage.StageNames _currentStage;

        private Vector2 _minimapIconOffset = new Vector2(-12f, 0f);

        #region XBehaviour

        protected override void OnStart()
        {
            base.OnStart();

            SetCurrentStage();

            // Up and Down milestones become static at start, so gravity never moves them. Other
            // directions keep a dynamic body until they land on a platform.
            switch (Direction)
            {
                case Directions.Up:
                case Directions.Down:
                    Rigidbody.bodyType = RigidbodyType2D.Static;
                    break;
            }
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            // Skipped before the first start, because OnStart caches the stage itself. Re-enables
            // after that refresh the cache from whatever StageSystem is the parent at that time.
            if (IsStarted)
            {
                SetCurrentStage();
            }
        }

        private void SetCurrentStage()
        {
            // If no parent StageSystem is found, _currentStage keeps its previous value. Before
            // any successful lookup, that value is the enum default.
            var stageSystem = TSComponentEx.FindFirstParentComponent<Stage.StageSystem>(this);
            if (stageSystem != null)
            {
                _currentStage = stageSystem.Name;
            }
        }

        public override void Initialization()
        {
            base.Initialization();

            if (DetermineLockOnInit())
            {
                Lock();
            }

            var lastStageName = ProfileInfo.Stage.GetLastStageName();
            // Visible and interactive only when a last stage exists and equals this milestone's
            // stage. For example, a milestone cached in stage A while the profile's last stage is
            // B stays hidden, with no interaction UI.
            if (lastStageName == Stage.StageNames.None ||
                _currentStage != lastStageName)
            {
                DeactivateRenderer();
                UseInteractionUI = false;
            }
            else
            {
                ActivateRenderer();
                UseInteractionUI = true;
            }
        }

        #endregion XBehaviour

        #region MonoBehaviour

        private void OnCollisionEnter2D(Collision2D collision)
        {
            // This matches the Platforms layer only.
            if (collision.gameObject.layer.IsInMask(TSLayers.Mask.Platforms))
            {
                // 땅에 충돌하면, 물리 계산을 비활성화해서 자연스러운 연출이 가능하도록.
                Rigidbody.bodyType = RigidbodyType2D.Static;
                // After the body is frozen, the collider becomes a trigger. This ends physical
                // contact with the ground but still reports overlaps.
                Collider.isTrigger = true;
            }
        }

        #endregion MonoBehaviour

        #region MapObject

        private bool DetermineLockOnInit()
        {
            // A missing or invalid stage asset counts as "do not lock", as does any map type other
            // than the two battle types.
            var stageAsset = Data.ScriptableDataManager.FindStage(_currentStage);
            if (stageAsset.IsValid())
            {
                switch (stageAsset.Data.Type)
                {
                    case Stage.MapTypes.IngameBoss:
                    case Stage.MapTypes.IngameBattle:
                        return true;
                }
            }

            return false;
        }

        #endregion MapObject

        #region InteractionObject

        public override void Lock()
        {
            base.Lock();

            // The trigger area is optional. Physics is switched off here and back on in Unlock, so
            // a locked milestone neither falls nor triggers.
            TriggerArea?.DeactivateCollider();
            DeactivatePhysics();
        }

        public override void Unlock()
        {
            base.Unlock();

            TriggerArea?.ActivateCollider();
            ActivatePhysics();

            SpawnMinimapIcon(UserInterface.MinimapObjectNames.Arrow, name.ToString(), _minimapIconOffset);
        }

        #endregion InteractionObject

        #region ITarget

        /// <summary>
        /// Selectable but never operable: TryOperate always reports false, and the interaction text
        /// is empty.
        /// </summary>
        public override bool TrySelect()
        {
            return true;
        }

        public override bool TryOperate(TSCharacter character = null)
        {
            return false;
        }

        public override string GetInteractionString()
        {
            return string.Empty;
        }

        #endregion ITarget

        public enum Destinations
        {
            None = 0,
            Prev,
            Next,
            Another,
        }
    }
}
