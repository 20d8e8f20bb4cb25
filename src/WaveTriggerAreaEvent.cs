/*
 * Starts the linked monster wave whenever the player enters, after the OnEnter callbacks run.
 * Initialize sets IsInitialized before activating. RequireComponent keeps a MonsterWave on the
 * same object for AutoGetComponents to find.
 */
using UnityEngine;

namespace ObmeRix
{
    [RequireComponent(typeof(MonsterWave))]
    public class WaveTriggerAreaEvent : TriggerAreaEvent
    {
        public override TriggerAreaEventTypes Type => TriggerAreaEventTypes.Wave;

        public MonsterWave Wave;

        public override void AutoGetComponents()
        {
            Wave = GetComponent<MonsterWave>();
        }

        public override void Initialize()
        {
            if (!IsInitialized)
            {
                base.Initialize();

                Activate();
            }
        }

        public override void OnAreaEnter()
        {
            base.OnAreaEnter();

            Wave?.StartSpawn();
        }
    }
}
