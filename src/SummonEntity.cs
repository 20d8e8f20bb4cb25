/*
 * Summons characters of one configured name through an array of spawners and keeps a count of the
 * summons it made against an optional cap. Spawners are drawn from a deck that is refilled from
 * CharacterSpawners and shuffled whenever it is empty. Each used spawner gets RemoveCount as its
 * death callback, which lowers the count. OnDeath kills every character recorded since the
 * component was last enabled.
 */
namespace ObmeRix
{
    using System.Collections.Generic;
    using BeldeRen;
    using UnityEngine;
    using UnityEngine.Events;

    public class SummonEntity : XBehaviour
    {
        public CharacterNames Name;
        public string NameString;
        public TSCharacter Owner;

        public CharacterSpawner[] CharacterSpawners;

        public SortPriorities SortPriority = SortPriorities.Deck;

        [Tooltip("소환수가 소환될 수 있는 최대 객체 수 입니다.")]
        public int MaxCount;
        [Tooltip("소환수가 소환될 때 마다 한 번에 소환할 객체 입니다.")]
        public int SpawnToCount = 1;
        [Tooltip("소환수 레벨을 설정합니다.")]
        public int Level = 1;

        /// <summary>
        /// Holds the spawners not yet drawn in the current shuffle; it is refilled only once its
        /// Count reaches zero.
        /// </summary>
        private Deck<CharacterSpawner> _childrenDeck = new Deck<CharacterSpawner>();
        private List<TSCharacter> _summomCharacter = new List<TSCharacter>();
        /// <summary>
        /// Raised only when a spawner actually produced a character and lowered by RemoveCount
        /// through the death callback.
        /// </summary>
        private int _currentCount;

        public override void AutoGetComponents()
        {
            this.Owner = this.FindFirstParentComponent<TSCharacter>();
        }

        public override void AutoSetting()
        {
            if (this.Name != CharacterNames.None)
            {
                this.NameString = this.Name.ToString();
            }
        }

        private void OnValidate()
        {
            this.ConvertTo(ref this.Name, this.NameString);
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            // Only the recorded list is cleared, so OnDeath kills just the characters summoned
            // since this enable.
            this._summomCharacter.Clear();
        }

        public void Activate()
        {
            this.SummonCharacter();
        }

        public void SummonCharacter()
        {
            // An empty spawner array logs a warning and summons nothing.
            if (this.CharacterSpawners.Length <= 0)
            {
                Log.Warning("{0}의 소환 스포너가 할당되지 않았습니다.", this.Owner.Name.GetString());
                return;
            }

            for (int i = 0; i < this.SpawnToCount; i++)
            {
                // MaxCount of zero or below means no cap; otherwise the loop stops at the cap, so
                // MaxCount 3 with two live summons and SpawnToCount 2 yields one more summon.
                if (this.MaxCount > 0)
                {
                    if (this._currentCount >= this.MaxCount)
                    {
                        return;
                    }
                }

                var spawner = this.GetDeckPosition();
                if (spawner != null)
                {
                    // A drawn spawner whose Name differs from this entity's Name is skipped, but
                    // that iteration still counts toward SpawnToCount, so a mixed spawner array
                    // can summon fewer than SpawnToCount.
                    if (this.Name != spawner.Name)
                    {
                        continue;
                    }
                    spawner.StartSpawn();
                    spawner.RegisterDeathCallback(this.RemoveCount);

                    // The death callback is registered even when no character was spawned, but the
                    // count and list only change when SpawnedCharacter is set.
                    if (spawner.SpawnedCharacter != null)
                    {
                        this._currentCount++;
                        this._summomCharacter.Add(spawner.SpawnedCharacter);
                    }
                }
            }
        }

        private CharacterSpawner GetDeckPosition()
        {
            if (this._childrenDeck != null)
            {
                if (this._childrenDeck.Count == 0)
                {
                    // Refilling from CharacterSpawners at this point means a newly assigned
                    // spawner array takes effect only after the current deck is used up.
                    this._childrenDeck.AddRange(this.CharacterSpawners);
                    this._childrenDeck.Shuffle();
                }

                var rune = this._childrenDeck.Pick();
                if (rune != null)
                {
                    return rune;
                }
            }

            return null;
        }

        public void OnDeath()
        {
            if (this._summomCharacter.Count > 0)
            {
                for (int i = 0; i < this._summomCharacter.Count; ++i)
                {
                    var character = this._summomCharacter[i];
                    character.MyVital.Life.Suicide();
                }
            }
        }

        private void RemoveCount()
        {
            this._currentCount--;
        }
    }
}
