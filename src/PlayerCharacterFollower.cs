/*
 * Keeps this object with the player character once the player-spawned global event arrives. With
 * UseParent it parents itself to the player's transform at FollowOffset; otherwise a coroutine
 * updates its position every fixed step. The event is hooked and unhooked through the XBehaviour
 * registration overrides, so nothing moves until a spawn is announced.
 */
using System.Collections;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class PlayerCharacterFollower : XBehaviour
    {
        public bool UseParent = true;
        public Vector3 FollowOffset = new Vector3(0f, 3f, 0f);
        private Transform _followTarget;

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            GlobalEvent<bool>.Register(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<bool>.Unregister(GlobalEventType.PLAYER_CHARACTER_SPAWNED, OnPlayerCharacterSpawned);
        }

        private void OnPlayerCharacterSpawned(bool isCreatePlayer)
        {
            // If no player exists when the event fires, nothing changes and _followTarget stays
            // unset.
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                _followTarget = Singleton<CharacterManager>.Instance.Player.transform;

                if (UseParent)
                {
                    transform.SetParent(_followTarget);
                    localPosition = FollowOffset;
                }
                else
                {
                    StartXCoroutine(ProcessFollow());
                }
            }
        }

        IEnumerator ProcessFollow()
        {
            // A single WaitForFixedUpdate instance is reused for every step rather than allocating
            // a new one each time.
            var wait = new WaitForFixedUpdate();
            // The loop has no exit of its own and keeps running once per physics step until the
            // coroutine is stopped.
            while (true)
            {
                localPosition = _followTarget.position + FollowOffset;
                yield return wait;
            }
        }
    }
}
