/*
 * Starts the enemy spawners under this object when the player enters its trigger area, and does so
 * only once. Awake falls back to the child CharacterSpawner components when none are assigned. If
 * there are still none, it deactivates the whole object. On entry, ProcessSpawn is started and the
 * collider is switched off, so later entries are ignored. ProcessSpawn then waits DelayTime and
 * starts each spawner in array order. Before each start it can force the spawner's target camp to
 * Player, and after each start it waits IntervalTime or one frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// 적 캐릭터 생성기 실행 Trigger
    /// </summary>
    [RequireComponent(typeof(Collider2D))]
    public class CharacterSpawnerTrigger : XBehaviour
    {
        /// <summary>
        /// 적 생성 후 자동으로 생성된 적 대상을 플레이어 캐릭터로 설정하기.
        /// </summary>
        public bool AutoSetTarget = true;

        /// <summary>
        /// Filled by AutoGetComponents or, as a fallback, by Awake. The array order is the order in
        /// which ProcessSpawn starts the spawners.
        /// </summary>
        public CharacterSpawner[] Spawners;
        private Collider2D _collider;

        /// <summary>
        /// Seconds to wait before the first spawner starts; zero or a negative value skips the
        /// wait.
        /// </summary>
        public float DelayTime;
        /// <summary>
        /// Seconds to wait after each spawner starts; zero or a negative value waits a single frame
        /// instead.
        /// </summary>
        public float IntervalTime;

        public override void AutoGetComponents()
        {
            Spawners = GetComponentsInChildren<CharacterSpawner>();
        }

        public override void AutoSetting()
        {
            gameObject.SetLayer(TSLayers.Detectable);

            // Collider2D           
            Collider2D collider = GetComponent<Collider2D>();
            // The Rigidbody2D is optional. When present it is made kinematic, so physics does not
            // move the trigger area.
            var rigid = collider.GetComponent<Rigidbody2D>();

            // setting
            if (collider != null)
            {
                // The collider must be a trigger, so the player passes through it and
                // OnTriggerEnter2D fires instead of a solid collision.
                collider.isTrigger = true;
            }

            if (rigid != null)
            {
                rigid.bodyType = RigidbodyType2D.Kinematic;
            }
        }

        public override void AutoNaming()
        {
        }

        protected void Awake()
        {
            _collider = GetComponent<Collider2D>();
            // A serialized array that DataValidator rejects is replaced by the child spawners
            // before the second check decides whether the object stays active.
            if (DataValidator.IsValid(Spawners) == false)
            {
                Spawners = GetComponentsInChildren<CharacterSpawner>();
            }

            if (DataValidator.IsValid(Spawners) == false)
            {
                // With no spawners there is nothing to start, so the whole GameObject is turned
                // off rather than reacting to the player.
                gameObject.SetActive(false);
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // Reacts only to Character-tagged colliders that match the Player mask.
            if (GameTagComparer.CompareTag(collision, GameTags.Character) && collision.IsInMask(TSLayers.Mask.Player))
            {
                StartXCoroutine(ProcessSpawn());
                // Switching the collider off stops further OnTriggerEnter2D calls, so the spawn
                // sequence runs once.
                _collider.enabled = false;
            }
        }

        private IEnumerator ProcessSpawn()
        {
            if (DelayTime > 0)
            {
                yield return new WaitForSeconds(DelayTime);
            }

            for (int i = 0; i < Spawners.Length; i++)
            {
                if (AutoSetTarget)
                {
                    // Points the spawner at the Player camp and marks that choice as fixed. This
                    // happens before StartSpawn, so the setting is in place when spawning begins.
                    Spawners[i].TargetCharacterCamp = CharacterCamps.Player;
                    Spawners[i].FixedTargetCharacterCamp = true;
                }

                Spawners[i].StartSpawn();

                if (IntervalTime > 0)
                {
                    yield return new WaitForSeconds(IntervalTime);
                }
                else
                {
                    // Example: with DelayTime 1 and IntervalTime 0.5, three spawners start at
                    // about 1 s, 1.5 s and 2 s. With IntervalTime 0 they start on three
                    // consecutive frames.
                    yield return null;
                }
            }
        }

        private void CopyAndPasteWaveCollider()
        {
            // 자식인 MonsterWave.BoxCollider2D를 찾고, 그 자식의 Collider2D를 동일하게 만듦.
            MonsterWave monsterWave = GetComponentInChildren<MonsterWave>();
            if (monsterWave != null)
            {
                BoxCollider2D childCollider = monsterWave.GetComponent<BoxCollider2D>();
                BoxCollider2D parentCollider = GetComponent<BoxCollider2D>();

                // Nothing is copied unless both box colliders exist, and only offset and size are
                // copied.
                if (childCollider != null && parentCollider != null)
                {
                    childCollider.offset = parentCollider.offset;
                    childCollider.size = parentCollider.size;
                }
            }
        }
    }
}
