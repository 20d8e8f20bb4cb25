/*
 * Turns a teleporter spawn point on when a player-camp character enters its trigger, and spawns a
 * portal on request. Entering the trigger sets the active flag, shows a quest notice, plays
 * feedback, disables the trigger and fires the Activate animation. ForceComplete and
 * OnCompleteStage do only the collider and animation part and leave the flag unchanged.
 * SpawnPortalObject needs the flag (or isForce) and a known player position. It then moves the
 * spawned portal's teleport point onto this spawner's point.
 */
namespace ObmeRix
{
    using ObmeRix.Data;
    using ObmeRix.Feedbacks;
    using BeldeRen;
    using UnityEngine;

    public class PortalSpawner : XBehaviour
    {
        public Collider2D TriggerCollider;
        public Animator Animator;
        public Transform TeleportPoint;

        public float FarEnoughAwayFromPlayer;

        public Vector3 PortalSpawnOffset;

        public TSFeedbacks ActivateFeedback;

        public bool _isActive { get; private set; }

        /// <summary>
        /// Returns Vector3.zero when there is no player. SpawnPortalObject treats that value as
        /// "position unknown".
        /// </summary>
        public Vector3 PlayerPosition
        {
            get
            {
                if (Singleton<CharacterManager>.Instance.Player != null)
                {
                    return Singleton<CharacterManager>.Instance.Player.position;
                }

                return Vector3.zero;
            }
        }

        #region XBehaviour

        public override void AutoGetComponents()
        {
            TriggerCollider = GetComponent<Collider2D>();
            Animator = GetComponentInChildren<Animator>();
            TeleportPoint = this.FindTransform("#Point/TeleportPoint");
            ActivateFeedback = this.FindComponent<TSFeedbacks>("#Feedbacks/Activate");
        }

        #endregion XBehaviour

        #region MonoBehaviour

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Three early exits: the collider has no registered vital, the vital has no owner, or
            // the owner is not in the player camp.
            var vital = Singleton<VitalManager>.Instance.Find(collision);
            if (vital == null)
            {
                return;
            }

            if (vital.Owner == null)
            {
                return;
            }

            if (vital.Owner.Camp != CharacterCamps.Player)
            {
                return;
            }

            // The trigger collider is disabled right after activation, so later entries do not
            // activate it again.
            Activate();
            DeactivateCollider();
            PlayActivateAnimation();
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
        }

        #endregion MonoBehaviour

        public void Activate()
        {
            _isActive = true;
            SpawnActivateNotice();

            ActivateFeedback?.PlayFeedbacks();
        }

        private void DeactivateCollider()
        {
            TriggerCollider.enabled = false;
        }

        private void PlayActivateAnimation()
        {
            if (Animator != null)
            {
                Animator.UpdateAnimatorTriggerIfExists("Activate");
            }
        }

        public void ForceComplete()
        {
            DeactivateCollider();
            PlayActivateAnimation();
        }

        public void OnCompleteStage()
        {
            // Finishes only when the player is farther away than FarEnoughAwayFromPlayer. With a
            // value of 10, a player 8 or exactly 10 units away leaves it untouched, while one 12
            // units away triggers it.
            if (Vector2.Distance(PlayerPosition, position) <= FarEnoughAwayFromPlayer)
            {
                return;
            }

            DeactivateCollider();
            PlayActivateAnimation();
        }

        private void SpawnActivateNotice()
        {
            var text = JsonDataManager.FindStringClone("Notice_ActivateTeleporter");
            if (!string.IsNullOrEmpty(text))
            {
                Resource.ResourcesManager.SpawnQuestNotice(text);
            }
        }

        public void SpawnPortalObject(bool isForce = false)
        {
            // isForce bypasses the active flag but not the player-position check below.
            if (!_isActive && !isForce)
            {
                return;
            }

            if (PlayerPosition.IsZero())
            {
                Log.Error("포탈을 생성할 수 없습니다. 플레이어 캐릭터의 위치를 불러올 수 없습니다.");
                return;
            }

            Teleporter portalObject = Resource.ResourcesManager.SpawnPortal(transform, PlayerPosition, PortalSpawnOffset);
            // The spawned portal's teleport point is moved onto this spawner's point, so the
            // spawner decides where it leads.
            portalObject.TeleportPoint.position = TeleportPoint.position;
        }
    }
}
