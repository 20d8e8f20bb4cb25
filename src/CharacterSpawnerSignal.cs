/*
 * Timeline signal that starts the assigned spawner and does nothing if none is set.
 */
using BeldeRen;

namespace ObmeRix
{
    public class CharacterSpawnerSignal : TimelineSignal
    {
        public CharacterSpawner Spawner;

        public void Spawn()
        {
            Spawner?.StartSpawnCharacter();
        }
    }
}
