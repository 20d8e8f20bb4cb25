/*
 * Timeline signal that spawns an effect prefab through VFXManager.
 */
using UnityEngine;

namespace ObmeRix
{
    public class VisualEffectSignal : TimelineSignal
    {
        public GameObject Prefab;
        public Transform SpawnPoint;

        public void SpawnVisualEffect()
        {
            if (SpawnPoint != null)
            {
                VFXManager.Spawn(Prefab, SpawnPoint.position, true);
            }
            else
            {
                // Without a SpawnPoint, the effect spawns at this signal's own position.
                VFXManager.Spawn(Prefab, position, true);
            }
        }
    }
}
