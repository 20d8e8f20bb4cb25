/*
 * Keeps one player slot plus monster and ally lists, each free of duplicates on registration, and
 * drives their per-frame and physics updates. Before each pass, both update methods rebuild
 * _updateBuffer: destroyed entries are purged, then the player, allies and monsters are added in
 * that order, which is the order they update in. Lookup helpers search the lists by index,
 * collider, distance or grade. The kill helpers collect their targets before calling each life's
 * Suicide. Pause gates only the two update methods; registration, lookups and kills keep working.
 */
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 게임에 등장한 캐릭터(플레이어, 몬스터, 아군)의 목록.
    /// GameManager가 매 프레임 LogicUpdate를, 매 물리 갱신마다 PhysicsUpdate를 불러 등록된 캐릭터들을 갱신합니다.
    /// 일시정지(Pause) 중에는 아무 캐릭터도 갱신하지 않습니다.
    /// </summary>
    public class CharacterManager : Singleton<CharacterManager>
    {
        private readonly List<TSCharacter> _monsters = new List<TSCharacter>();
        private readonly List<TSCharacter> _alliances = new List<TSCharacter>();
        /// <summary>
        /// Scratch list reused by both update passes rather than allocated each time;
        /// FillUpdateBuffer overwrites it before every pass.
        /// </summary>
        private readonly List<TSCharacter> _updateBuffer = new List<TSCharacter>();

        public PlayerCharacter Player { get; private set; }

        /// <summary>
        /// Returns the live list rather than a copy, so a caller's edits change the registry
        /// directly.
        /// </summary>
        public List<TSCharacter> Monsters
        {
            get { return _monsters; }
        }

        public List<TSCharacter> Alliances
        {
            get { return _alliances; }
        }

        public int MonsterCount
        {
            get { return _monsters.Count; }
        }

        public int AllianceCount
        {
            get { return _alliances.Count; }
        }

        /// <summary>
        /// Set by Pause, cleared by Unpause and Reset; only LogicUpdate and PhysicsUpdate read it.
        /// </summary>
        public bool IsPause { get; private set; }

        #region Registry

        /// <summary> 모든 목록을 비웁니다. 새 게임 매니저가 생길 때 불립니다. </summary>
        public void Reset()
        {
            Log.Info(LogTags.Character, "[CharacterManager] 캐릭터 목록을 초기화합니다.");

            // The update buffer is not cleared here; the next update pass rebuilds it.
            Player = null;
            _monsters.Clear();
            _alliances.Clear();
            IsPause = false;
        }

        public void RegisterPlayer(PlayerCharacter player)
        {
            // A null argument is ignored, so this cannot clear the slot; Unregister and Reset do
            // that.
            if (player == null)
            {
                return;
            }

            // Replaces any earlier player without touching the monster or ally lists.
            Player = player;
            Log.Info(LogTags.Character, "[CharacterManager] 플레이어 캐릭터를 등록합니다. {0}", player.Name.ToString());
        }

        public void RegisterMonster(MonsterCharacter monster)
        {
            // Null and repeated registrations are ignored, so each monster appears at most once.
            if (monster != null && !_monsters.Contains(monster))
            {
                _monsters.Add(monster);
            }
        }

        /// <summary>
        /// Accepts any TSCharacter; removing one that is not listed has no effect.
        /// </summary>
        public void UnregisterMonster(TSCharacter monster)
        {
            _monsters.Remove(monster);
        }

        public void RegisterAlly(AllyCharacter ally)
        {
            if (ally != null && !_alliances.Contains(ally))
            {
                _alliances.Add(ally);
            }
        }

        public void UnregisterAlly(AllyCharacter ally)
        {
            _alliances.Remove(ally);
        }

        /// <summary> 어느 목록에 있든 캐릭터를 뺍니다. 플레이어면 플레이어 자리를 비웁니다. </summary>
        public void Unregister(TSCharacter character)
        {
            if (character == null)
            {
                return;
            }

            // The player slot is checked too, so one call clears a character wherever it was
            // registered.
            if (Player == character)
            {
                Player = null;
            }

            _monsters.Remove(character);
            _alliances.Remove(character);
        }

        #endregion

        #region Update

        public void LogicUpdate()
        {
            if (IsPause)
            {
                return;
            }

            FillUpdateBuffer();
            for (int i = 0; i < _updateBuffer.Count; i++)
            {
                // Checked again because an earlier update in the same pass can destroy a
                // character.
                if (_updateBuffer[i] != null)
                {
                    _updateBuffer[i].LogicUpdate();
                }
            }
        }

        public void PhysicsUpdate()
        {
            if (IsPause)
            {
                return;
            }

            FillUpdateBuffer();
            for (int i = 0; i < _updateBuffer.Count; i++)
            {
                if (_updateBuffer[i] != null)
                {
                    _updateBuffer[i].PhysicsUpdate();
                }
            }
        }

        /// <summary>
        /// 갱신할 캐릭터를 따로 모읍니다. 갱신 중에 캐릭터가 등록되거나 빠져도 이번 갱신은 모은 목록대로 진행합니다.
        /// 파괴된 캐릭터는 목록에서 지웁니다.
        /// </summary>
        private void FillUpdateBuffer()
        {
            // 파괴된 플레이어는 == null이 참이므로 자리를 비웁니다.
            if (Player == null)
            {
                Player = null;
            }

            // Destroyed Unity objects compare equal to null, so destroyed characters are purged
            // before the buffer is built.
            _monsters.RemoveAll(character => character == null);
            _alliances.RemoveAll(character => character == null);

            _updateBuffer.Clear();
            // Player first, then allies, then monsters; both passes update in this order.
            if (Player != null)
            {
                _updateBuffer.Add(Player);
            }
            _updateBuffer.AddRange(_alliances);
            _updateBuffer.AddRange(_monsters);
        }

        public void Pause()
        {
            Log.Info(LogTags.Character, "[CharacterManager] 캐릭터들을 일시정지합니다.");
            IsPause = true;
        }

        public void Unpause()
        {
            Log.Info(LogTags.Character, "[CharacterManager] 캐릭터들의 일시정지를 풉니다.");
            IsPause = false;
        }

        #endregion

        #region Find

        public TSCharacter FindMonster(int index)
        {
            // Negative indices, indices past the end and an empty list all give null instead of
            // throwing.
            if (index < 0 || index >= _monsters.Count)
            {
                return null;
            }

            return _monsters[index];
        }

        /// <summary> collider가 속한 몬스터. 몬스터의 충돌체가 아니면 null. </summary>
        public TSCharacter FindMonster(Collider2D collider)
        {
            if (collider == null)
            {
                return null;
            }

            // Searches up from the collider, so a child collider of a monster resolves to that
            // monster; a TSCharacter that is not a registered monster gives null.
            TSCharacter character = collider.GetComponentInParent<TSCharacter>();
            if (character != null && _monsters.Contains(character))
            {
                return character;
            }

            return null;
        }

        public TSCharacter FindAlly(int index)
        {
            if (index < 0 || index >= _alliances.Count)
            {
                return null;
            }

            return _alliances[index];
        }

        public TSCharacter FindNearestMonster(Vector3 position)
        {
            return FindNearest(_monsters, position);
        }

        public TSCharacter FindNearestAlly(Vector3 position)
        {
            return FindNearest(_alliances, position);
        }

        /// <summary> 등록된 몬스터 중 첫 보스. 없으면 null. </summary>
        public TSCharacter FindBossMonster()
        {
            for (int i = 0; i < _monsters.Count; i++)
            {
                // Returns the earliest listed boss, alive or not.
                if (_monsters[i] != null && _monsters[i].Grade == MonsterGrades.Boss)
                {
                    return _monsters[i];
                }
            }

            return null;
        }

        /// <summary> 살아 있는 캐릭터 중 position에서 가장 가까운 캐릭터. 없으면 null. </summary>
        private TSCharacter FindNearest(List<TSCharacter> characters, Vector3 position)
        {
            TSCharacter nearest = null;
            float nearestDistance = float.MaxValue;
            for (int i = 0; i < characters.Count; i++)
            {
                TSCharacter character = characters[i];
                if (character == null || !character.IsAlive)
                {
                    continue;
                }

                // Vector2.Distance drops z, so only the 2D distance counts: (0,0) to (3,4) is 5.
                // Ties keep the earlier entry in the list.
                float distance = Vector2.Distance(position, character.position);
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearest = character;
                }
            }

            return nearest;
        }

        #endregion

        #region Player

        /// <summary> 플레이어를 position으로 옮기고 남은 힘을 지웁니다. </summary>
        public void TeleportPlayer(Vector3 position)
        {
            if (Player == null)
            {
                return;
            }

            Log.Info(LogTags.Character, "[CharacterManager] 플레이어 캐릭터를 순간이동합니다. {0}", position.ToString());

            // Forces are reset after the move so the player carries no velocity to the new spot,
            // and rays are recalculated for the new position.
            Player.position = position;
            if (Player.Controller != null)
            {
                Player.Controller.ResetForce();
            }
            Player.RecalculateRays();
        }

        /// <summary>
        /// 플레이어를 스테이지(스포너) 계층에서 떼어 씬 루트로 옮깁니다. 스테이지가 바뀌어도 플레이어는 남고,
        /// 씬을 새로 불러올 때 함께 파괴됩니다.
        /// </summary>
        public void DoDestroyPlayerOnLoad()
        {
            // Nothing to do without a player, or when it is already at the scene root.
            if (Player == null || Player.transform.parent == null)
            {
                return;
            }

            Log.Info(LogTags.Character, "[CharacterManager] 플레이어 캐릭터를 씬 루트로 옮깁니다.");
            // true keeps the world position, rotation and scale while detaching.
            Player.transform.SetParent(null, true);
        }

        #endregion

        #region Kill

        /// <summary> 등록된 모든 몬스터를 죽입니다. (치트) </summary>
        public void KillAllMonsters()
        {
            Log.Info(LogTags.Character, "[CharacterManager] 모든 몬스터를 처치합니다.");
            // With null as the exception no monster is skipped, since each entry is checked
            // against null first.
            SuicideMonsters(null);
        }

        /// <summary> 보스를 뺀 모든 몬스터를 죽입니다. (보스가 죽을 때) </summary>
        public void SuicideAllMonsters(BossCharacter boss)
        {
            Log.Info(LogTags.Character, "[CharacterManager] 보스를 제외한 모든 몬스터를 죽입니다.");
            SuicideMonsters(boss);
        }

        /// <summary> 이름이 characterName인 모든 몬스터와 아군을 죽입니다. </summary>
        public void TakeInfinityDamage(CharacterNames characterName)
        {
            // Targets are collected before any kill, so the scans are finished before deaths can
            // change the lists.
            List<TSCharacter> targets = new List<TSCharacter>();
            for (int i = 0; i < _monsters.Count; i++)
            {
                if (_monsters[i] != null && _monsters[i].Name == characterName)
                {
                    targets.Add(_monsters[i]);
                }
            }
            for (int i = 0; i < _alliances.Count; i++)
            {
                if (_alliances[i] != null && _alliances[i].Name == characterName)
                {
                    targets.Add(_alliances[i]);
                }
            }

            for (int i = 0; i < targets.Count; i++)
            {
                Suicide(targets[i]);
            }
        }

        private void SuicideMonsters(TSCharacter except)
        {
            // 죽으면서 목록이 바뀔 수 있으므로 복사본을 돕니다.
            List<TSCharacter> monsters = new List<TSCharacter>(_monsters);
            for (int i = 0; i < monsters.Count; i++)
            {
                // Reference comparison, so only that exact boss instance is spared.
                if (monsters[i] != null && monsters[i] != except)
                {
                    Suicide(monsters[i]);
                }
            }
        }

        private void Suicide(TSCharacter character)
        {
            // Dead characters and those without a vital or life are skipped, so calling this on an
            // already dead character does nothing.
            if (character.IsAlive && character.MyVital != null && character.MyVital.Life != null)
            {
                character.MyVital.Life.Suicide();
            }
        }

        #endregion
    }
}
