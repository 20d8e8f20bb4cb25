/*
 * Spawns visual effects from animation events using a configured list of spawn data. Each entry
 * gets its owner, the nearest TSCharacter parent, at start. An event spawns either once or in a
 * timed loop coroutine, and spawned effects are collected in a list that OnDisable may
 * force-despawn. Only one loop runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class VFXAnimationEvent : XBehaviour
    {
        public VisualEffectSpawnData[] SpawnDatas;

        public bool DespawnOnDisabled;

        [Tooltip("LoopCount가 음수라면 무제한")]
        public int LoopCount;

        /// <summary>
        /// Seconds waited after every spawn attempt, including the last one before the loop ends.
        /// </summary>
        public float IntervalTime;

        /// <summary>
        /// Created in Awake and handed to SpawnVisualEffects; OnDisable walks and clears it.
        /// </summary>
        private List<VFX> _spawnedVFXs;

        /// <summary>
        /// Non-null while a loop runs; a second loop request is refused while it is set.
        /// </summary>
        private Coroutine _loopCoroutine;

        private void OnValidate()
        {
            if (!DataValidator.IsValid(SpawnDatas))
            {
                Log.Error("VFX의 SpawnData가 설정되지 않았습니다. {0}", this.GetHierarchyPath());
            }
        }

        private void Awake()
        {
            _spawnedVFXs = new List<VFX>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            if (SpawnDatas != null
                && SpawnDatas.Length > 0)
            {
                // May be null when there is no TSCharacter above; every entry still receives it.
                TSCharacter parentCharacter = this.FindFirstParentComponent<TSCharacter>();

                for (int i = 0; i < SpawnDatas.Length; i++)
                {
                    SpawnDatas[i].LoadToggleValues();
                    SpawnDatas[i].SetOwner(parentCharacter);
                }
            }
        }

        /// <summary>
        /// The loop coroutine is stopped and the spawned effects forgotten on every disable, even
        /// when DespawnOnDisabled is off.
        /// </summary>
        private void OnDisable()
        {
            if (DespawnOnDisabled)
            {
                for (int i = 0; i < _spawnedVFXs.Count; i++)
                {
                    _spawnedVFXs[i].ForceDespawn();
                }
            }
            _spawnedVFXs.Clear();

            StopXCoroutine(ref _loopCoroutine);
        }

        public void CallSpawnVisualEffectEvent(int index)
        {
            // An index past the end is ignored; TrySpawnVisualEffect can also veto the spawn.
            if (SpawnDatas.Length > index && SpawnDatas[index].TrySpawnVisualEffect())
            {
                SpawnDatas[index].SpawnVisualEffects(transform, _spawnedVFXs);
            }
        }

        public void CallLoopSpawnVisualEffectEvent(int index)
        {
            // A request made while a loop runs is dropped, even for a different index.
            if (SpawnDatas.Length > index && _loopCoroutine == null)
            {
                _loopCoroutine = StartXCoroutine(ProcessLoopSpawn(SpawnDatas[index]));
            }
        }

        private IEnumerator ProcessLoopSpawn(VisualEffectSpawnData spawnData)
        {
            int count = 0;
            // With LoopCount 3 and IntervalTime 0.5, spawns are tried at 0, 0.5 and 1.0 seconds
            // and the coroutine ends at 1.5 seconds.
            int maxCount = LoopCount < 0 ? 999 : LoopCount;
            while (count < maxCount)
            {
                if (spawnData.TrySpawnVisualEffect())
                {
                    spawnData.SpawnVisualEffects(transform, _spawnedVFXs);
                }

                ++count;
                yield return new WaitForSeconds(IntervalTime);
            }

            // Clearing the handle lets the next loop request start.
            _loopCoroutine = null;
        }
    }
}
