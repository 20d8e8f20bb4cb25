/*
 * Activates the event when it is not yet marked initialized. On each enter it runs the base
 * OnEnter callbacks, then starts the ally spawner if one is assigned.
 */
namespace ObmeRix
{
    public class AllyTriggerAreaEvent : TriggerAreaEvent
    {
        public override TriggerAreaEventTypes Type => TriggerAreaEventTypes.Ally;

        public CharacterSpawner AllyCharacterSpawner;

        public override void Initialize()
        {
            if (!IsInitialized)
            {
                Activate();
            }
        }

        public override void OnAreaEnter()
        {
            base.OnAreaEnter();

            AllyCharacterSpawner?.StartSpawn();
        }
    }
}
