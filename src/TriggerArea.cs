/*
 * Detects the player entering or leaving a 2D trigger collider and forwards this to the
 * TriggerAreaEvent components on this object and its children. Events are collected once in Awake.
 * If InitializeOnSpawnPlayer is set, the player-spawned global event runs each event's Initialize.
 * After that, each enter or exit that passes the tag and layer checks calls OnAreaEnter or
 * OnAreaExit on the active events. Optional flags can stop the player's dash and horizontal
 * movement first, and can disable the collider after an enter or on spawn.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 특정 트리거를 수행하고, 이벤트를 전달합니다.
    /// </summary>
    public class TriggerArea : XBehaviour
    {
        public Collider2D TriggerCollider;

        public GameTags TargetTag;
        public LayerMask TargetLayerMask;
        public bool InitializeOnSpawnPlayer = true;
        public bool DeactiveColliderOnSpawnPlayer;
        public bool ResetCharacterMovementOnEnter;
        public bool DeactivateOnEnter;

        /// <summary>
        /// Filled once in Awake by GetComponentsInChildren, which includes this object itself.
        /// Events added afterwards are not seen.
        /// </summary>
        private TriggerAreaEvent[] _events;

        public override void AutoGetComponents()
        {
            TriggerCollider = GetComponent<Collider2D>();
        }

        public override void AutoSetting()
        {
            TargetTag = GameTags.Character; // 캐릭터를 감지
            // Only colliders on the Player layer pass the mask check. The area
            // itself is moved to the Detectable layer and untagged.
            TargetLayerMask = TSLayers.Mask.Player;
            gameObject.tag = GameTags.Untagged.ToString();
            gameObject.layer = TSLayers.Detectable;
        }

        protected void Awake()
        {
            _events = GetComponentsInChildren<TriggerAreaEvent>();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            if (InitializeOnSpawnPlayer)
            {
                GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, Initialize);
            }
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            if (InitializeOnSpawnPlayer)
            {
                GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, Initialize);
            }
        }

        /// <summary>
        /// Every collected event is initialized, including inactive ones, because each event
        /// decides in its own Initialize whether to activate. If the collider is disabled here, no
        /// enter reaches the events until it is re-enabled, for example through ActivateCollider.
        /// </summary>
        private void Initialize(bool isCreatePlayer)
        {
            if (DeactiveColliderOnSpawnPlayer)
            {
                TriggerCollider.enabled = false;
            }

            if (_events != null)
            {
                for (int i = 0; i < _events.Length; i++)
                {
                    _events[i].Initialize();
                }
            }
        }

        public void ActivateCollider()
        {
            TriggerCollider.enabled = true;
        }

        public void DeactivateCollider()
        {
            TriggerCollider.enabled = false;
        }

        #region TriggerCallback

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (!GameTagComparer.CompareTag(collision, GameTags.Character))
            {
                // 캐릭터 테그 검사
                return;
            }

            if (!collision.IsInMask(TargetLayerMask))
            {
                // 캐릭터 레이어 검사
                return;
            }

            OnAreaEnter();
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (!GameTagComparer.CompareTag(collision, GameTags.Character))
            {
                // 캐릭터 테그 검사
                return;
            }

            if (!collision.IsInMask(TargetLayerMask))
            {
                // 캐릭터 레이어 검사
                return;
            }

            OnAreaExit();
        }

        /// <summary>
        /// Movement is reset before the events run, so any stage move or popup they start finds the
        /// player stopped. The collider is disabled only after the loop, so every active event
        /// receives this enter.
        /// </summary>
        private void OnAreaEnter()
        {
            if (ResetCharacterMovementOnEnter)
            {
                ResetCharacterMovement();
            }

            CallAreaEnterEvents();

            if (DeactivateOnEnter)
            {
                TriggerCollider.enabled = false;
            }
        }

        /// <summary>
        /// Exit only forwards to the active events. No movement reset or collider change happens
        /// here.
        /// </summary>
        private void OnAreaExit()
        {
            CallAreaExitEvents();
        }

        /// <summary>
        /// Each ability is optional. A player without a dash or horizontal movement ability skips
        /// that step, and nothing happens when there is no player.
        /// </summary>
        private void ResetCharacterMovement()
        {
            PlayerCharacter player = CharacterManager.Instance.Player;
            if (player != null)
            {
                CharacterDash characterDash = player.FindAbility<CharacterDash>();
                if (characterDash != null)
                {
                    characterDash.StopDash();
                }

                TSCharacterHorizontalMovement characterHorizontalMovement = player.FindAbility<TSCharacterHorizontalMovement>();
                if (characterHorizontalMovement != null)
                {
                    characterHorizontalMovement.ResetInput();
                    characterHorizontalMovement.ResetHorizontalSpeed();
                    characterHorizontalMovement.ResetMovementSpeedMultiplier();
                }
            }
        }

        #endregion TriggerCallback

        /// <summary>
        /// Can also be called directly, without a collider hit. Null entries and inactive events
        /// are skipped, and the check is made on each call, so activation changes take effect right
        /// away.
        /// </summary>
        public void CallAreaEnterEvents()
        {
            if (_events != null)
            {
                for (int i = 0; i < _events.Length; i++)
                {
                    if (_events[i] != null && _events[i].IsActive)
                    {
                        _events[i].OnAreaEnter();
                    }
                }
            }
        }

        public void CallAreaExitEvents()
        {
            if (_events != null)
            {
                for (int i = 0; i < _events.Length; i++)
                {
                    if (_events[i] != null && _events[i].IsActive)
                    {
                        _events[i].OnAreaExit();
                    }
                }
            }
        }
    }
}
