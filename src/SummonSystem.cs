/*
 * Indexes the SummonEntity children of this object by Name and forwards activation, spawner
 * assignment and death to them. Initialize must run first, because the dictionary is filled only
 * there and every other method reads it.
 */
namespace ObmeRix
{
    using System.Collections.Generic;
    using System.Linq;
    using BeldeRen;

    public class SummonSystem : XBehaviour
    {

        private readonly Dictionary<CharacterNames, SummonEntity> _entities = new Dictionary<CharacterNames, SummonEntity>();


        public override void AutoNaming()
        {
            this.FindFirstParentComponent<TSCharacter>();
        }

        public void Initialize()
        {
            // Clearing first lets Initialize be called again to rebuild from the current children.
            this._entities.Clear();

            var entities = this.GetComponentsInChildren<SummonEntity>();
            if (entities != null)
            {
                for (int i = 0; i < entities.Length; i++)
                {
                    // On duplicate names the first child found keeps the entry and later ones are
                    // only logged, so they can never be activated by name.
                    if (!this._entities.ContainsKey(entities[i].Name))
                    {
                        this._entities.Add(entities[i].Name, entities[i]);
                    }
                    else
                    {
                        Log.Error(entities[i].Name.ToLogString(), ", 같은 이름을 가진 공격 소환수가 있습니다. 등록에 실패했습니다.");
                    }
                }
            }
        }

        public void Activate(string characterNameString)
        {
            // The string is converted to CharacterNames first; a name with no registered entity
            // only logs a warning.
            var characterName = DataConverter.ToEnum<CharacterNames>(characterNameString, true);
            if (this._entities.ContainsKey(characterName))
            {
                this._entities[characterName].Activate();
            }
            else
            {
                Log.Warning("{0}이 Summon Entity로 받아올 수 없습니다.", characterName);
            }
        }

        public SummonEntity FindEntity(CharacterNames characterName)
        {
            // Returns null for unregistered names, which makes SetSummomSpawner do nothing for
            // them.
            return this._entities.ContainsKey(characterName) ? this._entities[characterName] : null;
        }

        public void SetSummomSpawner(CharacterNames characterName, CharacterSpawner[] summonSpawner)
        {
            var summonEntity = this.FindEntity(characterName);
            if (summonEntity != null)
            {
                // The entity reads this array only when its deck is empty, so already shuffled
                // spawners are still drawn first.
                summonEntity.CharacterSpawners = summonSpawner;
            }
        }

        public void OnDeath()
        {
            // Every registered entity gets OnDeath, which kills the characters it has summoned.
            var summonEntities = this._entities.Values.ToArray();
            if (summonEntities.Length > 0)
            {
                for (int i = 0; i < summonEntities.Length; i++)
                {
                    summonEntities[i].OnDeath();
                }
            }
        }
    }
}
