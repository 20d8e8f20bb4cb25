/*
 * Confines the camera to a battle collider while the player is in the area, and releases it when a
 * watched character dies. Initialize activates the event and subscribes to that character's death.
 * Entering applies the custom bounding shape before the OnEnter callbacks run. The death handler
 * resets the camera bounds and unsubscribes.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class CameraBoundaryAreaEvent : TriggerAreaEvent
    {
        public override TriggerAreaEventTypes Type => TriggerAreaEventTypes.CameraBoundary;

        public Collider2D BattleBoundryCollider;
        public BossCharacterSpawner BossSpawner;
        public TSCharacter Character;
        public bool DeactiveKilledBoss;

        public override void Initialize()
        {
            if (!IsInitialized)
            {
                Activate();

                RegisterCharacterDeathEvent();
            }
        }

        public override void OnAreaEnter()
        {
            SetCustomBoundingShape2D();

            base.OnAreaEnter();
        }

        /// <summary>
        /// Without a collider assigned, entering leaves the camera's current bounds untouched.
        /// </summary>
        public void SetCustomBoundingShape2D()
        {
            if (BattleBoundryCollider != null)
            {
                XStaticBehaiour<CameraManager>.Instance.SetCustomBoundingShape2D(BattleBoundryCollider);
            }
        }

        private void RegisterCharacterDeathEvent()
        {
            if (Character != null)
            {
                Character.MyVital.Life.OnDeath += OnDeath;
            }
        }

        private void UnregisterCharacterDeathEvent()
        {
            if (Character != null)
            {
                Character.MyVital.Life.OnDeath -= OnDeath;
            }
        }

        /// <summary>
        /// Unsubscribing here stops a later death event on the same Life from resetting the bounds
        /// a second time.
        /// </summary>
        private void OnDeath()
        {
            ResetCustomBoundingShape2D();

            UnregisterCharacterDeathEvent();
        }

        private void ResetCustomBoundingShape2D()
        {
            XStaticBehaiour<CameraManager>.Instance.ResetBoundingShape2D();
        }
    }
}
