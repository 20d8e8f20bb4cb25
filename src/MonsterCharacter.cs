/*
 * Base behavior for enemy characters. On start it widens its collider and sets layers. Its level
 * comes from the current area's treasure class, and its stats are built in layers from character
 * data, the level table, its style and the game difficulty. On battle start it resets its brain,
 * prepares drops and shows a minimap icon, and it undoes these on death. A kill by a player grants
 * a gold chance, delayed drops and experience, and a kill count, and for one boss it adds a
 * difficulty unlock and a popup.
 */
using UnityEngine;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.UserInterface;

namespace ObmeRix
{
    public class MonsterCharacter : TSCharacter
    {
        /// <summary>
        /// When true, no enemy minimap icon is spawned on battle start or removed on death.
        /// </summary>
        public bool HideMinimapIcon = false;
        /// <summary>
        /// Delays passed to CoroutineNextTimer before drops and experience are handed out after a
        /// player kill.
        /// </summary>
        public float LootItemDelayTime;
        public float LootEXPDelayTime;

        private const float COLLIDER_WIDTH_RANDOM_OFFSET = 0.3f;

        protected override void OnStart()
        {
            base.OnStart();

            if (Controller != null)
            {
                // Only the width grows: Vector2.right times 0.3 adds 0.3 to x and nothing to y, so
                // a 1.0 by 2.0 box becomes 1.3 by 2.0.
                Controller.BoxCollider.size += Vector2.right * COLLIDER_WIDTH_RANDOM_OFFSET;
                // When the vital follows the owner's collider, it is resized after the widening.
                if (MyVital.BasedOnOwnerCollider)
                {
                    MyVital.ResizeCollider(Controller.ColliderOffset, Controller.ColliderSize);
                }
            }
        }

        public override void AutoSetting()
        {
            RefreshGameLayer();
        }

        public override void PhysicsUpdate()
        {
            if (Controller == null || Controller.RigidBody == null)
            {
                return;
            }

            // A missing or unsimulated body skips the base physics step entirely.
            if (Controller.RigidBody.simulated)
            {
                base.PhysicsUpdate();
            }
        }

        protected override void RefreshGameLayer()
        {
            base.RefreshGameLayer();

            Layer = GameLayers.Monster.ToInt32();
            // Monsters target both players and allies, the mirror of an ally that targets
            // monsters.
            TargetMask = GameLayerMasks.Player.ConcatMask(GameLayerMasks.Ally);

            if (MyVital != null)
            {
                MyVital.Layer = Layer;
            }
        }

        public override void Initialization()
        {
            // Level is set first because AddCharacterStats reads it.
            SetupLevel();

            base.Initialization();

            // 몬스터 등장 애니메이션 재생
            PlaySpawnAnimation();

            // 몬스터 캐릭터는 CharacterManager에 등록
            CharacterManager.Instance.RegisterMonster(this);

            // 쉴드가 다른 무기에 밀려나지 않게하기 위해
            SetShieldColliderActive(true);
            if (DropObjectSpawner != null)
            {
                DropObjectSpawner.MonsterName = Name;
            }
        }

        public override void SetupLevel()
        {
            var currArea = ScriptableDataManager.FindArea(ProfileInfo.Stage.CurrentAreaName);
            if (currArea != null)
            {
                // The treasure class becomes the level, clamped to at least 1: 0 gives 1, and 7
                // gives 7. If the area is not found, Level keeps its previous value.
                Level = Mathf.Max(1, currArea.Data.TreasureClass);
                LogInfo("몬스터 캐릭터의 레벨({0})을 설정합니다.", Level.ToSelectString());
            }
        }

        public override void AddCharacterStats()
        {
            base.AddCharacterStats();

            // Invalid data stops here, so none of the four stat layers below is added.
            if (!(DataValidator.IsValid(DataCharacter)))
            {
                LogError("캐릭터 능력치 정보를 읽어오지 못했습니다. 기본 능력치를 설정할 수 없습니다.");
                return;
            }

            float newValue = 0f;

            // 캐릭터의 기본 능력치
            for (int i = 0; i < DataCharacter.Stats.Length; i++)
            {
                if (DataCharacter.Stats[i] != StatNames.None)
                {
                    // Each value grows from its base by the matching GrowStatValues entry for the
                    // current Level; zero results are dropped.
                    newValue = DataCharacter.StatValues[i].GetValueByLevel(DataCharacter.GrowStatValues[i], Level);

                    // NOTE: 값이 없으면(0.0f이면) 추가하지 않습니다.
                    if (!newValue.IsZero())
                    {
                        Log.Info(LogTags.Stat, "{0}, TC를 사용하지 않는 몬스터 캐릭터의 기본 능력치를 추가합니다. ", Name.ToLogString(), Level.ToSelectString());
                        Stat.Add(DataCharacter.Stats[i], newValue);
                    }
                }
            }

            // 몬스터 캐릭터의 레벨로 찾은, 레벨에 따른 기본 스탯
            if (!DataCharacter.IgnoreTreasureClass)
            {
                // Flat Life, PhysicalAttack and MagicAttack from the per-level table are added
                // only when IgnoreTreasureClass is not set.
                var data = JsonDataManager.FindCharacterStatDataClone(Level);

                if (DataValidator.IsValid(data))
                {
                    Log.Info(LogTags.Stat, "{0}, 몬스터 캐릭터의 레벨({1})에 따른 기본 능력치를 추가합니다. ", Name.ToLogString(), Level.ToSelectString());
                    Stat.Add(StatNames.Life, data.Life);
                    Stat.Add(StatNames.PhysicalAttack, data.Physical);
                    Stat.Add(StatNames.MagicAttack, data.Magical);
                }
            }

            // 몬스터 캐릭터의 역할군에 따른 기본 배율
            var style = JsonDataManager.FindCharacterStyleDataClone(Style);
            // Style and difficulty add only rate and amplification stats, not flat values; each
            // layer is skipped if its lookup is invalid.
            if (DataValidator.IsValid(style))
            {
                Log.Info(LogTags.Stat, "{0}, 몬스터 캐릭터의 역할군({1})에 따른 기본 능력치 배율을 추가합니다.", Name.ToLogString(), Style.ToLogString());
                Stat.Add(StatNames.LifeRate, style.LifeRate);
                Stat.Add(StatNames.PhysicalAttackRate, style.PhysicalAttackRate);
                Stat.Add(StatNames.MagicAttackRate, style.MagicAttackRate);
            }

            // 난이도에 따른 기본 배율
            var difficulty = JsonDataManager.FindCharacterDifficultyDataClone(ProfileInfo.Difficulty);
            if (DataValidator.IsValid(difficulty))
            {
                Log.Info(LogTags.Stat, "{0}, 몬스터 캐릭터의 난이도({1})에 따른 기본 능력치 배율 및 증폭을 추가합니다.", Name.ToLogString(), ProfileInfo.Difficulty.GetString());
                Stat.Add(StatNames.LifeAmplification, difficulty.LifeAmplification);
                Stat.Add(StatNames.PhysicalAttackAmplification, difficulty.PhysicalAttackAmplification);
                Stat.Add(StatNames.MagicAttackAmplification, difficulty.MagicAttackAmplification);
            }
        }

        public override void OnBattle()
        {
            base.OnBattle();

            if (Brain != null)
            {
                Brain.ResetBrain();
            }

            // The drop list is refreshed at battle start, before any kill can reach
            // SpawnDropItems.
            RefreshDropItemList();

            if (!HideMinimapIcon)
            {
                // The icon is keyed by the GameObject name, and OnDeath removes it with the same
                // pair of arguments.
                SpawnHUDMinimapIcon(UserInterface.MinimapObjectNames.Enemy, name.ToString());
            }
        }

        protected override void OnDamage(DamageResult damageResult)
        {
            base.OnDamage(damageResult);

            // Only damage dealt by a player is broadcast; other attackers raise no event.
            if (damageResult.Attacker != null && damageResult.Attacker.IsPlayer)
            {
                GlobalEvent<DamageResult>.Send(GlobalEventType.PLAYER_CHARACTER_ATTACK_MONSTER, damageResult);
            }
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            Brain?.Deactivate();

            // Turning the shield collider off undoes the enable done in Initialization.
            SetShieldColliderActive(false);

            if (!HideMinimapIcon)
            {
                DespawnHUDMinimapIcon(UserInterface.MinimapObjectNames.Enemy, name.ToString());
            }
        }

        protected override void OnKilled(TSCharacter attacker)
        {
            base.OnKilled(attacker);

            //- 처치자가 플레이어 파티원일 경유
            if (attacker != null && attacker.IsPlayer)
            {
                // 몬스터의 생사 여부와 상관 없이 드랍템, EXP, Gold 등은 기존 파티원 정보에 따라 획득합니다.
                //- 몬스터의 사망(죽는 순간 OnKilled 호출됨)이 기준
                SetAddGoldDrop();

                // The gold chance is set before the drop timer starts, so the delayed
                // SpawnDropItems uses it. Items and experience each wait for their own delay,
                // while the kill count and unlock happen at once.
                CoroutineNextTimer(LootItemDelayTime, SpawnDropItems);
                CoroutineNextTimer(LootEXPDelayTime, AddExperience);

                AddedKillCount();
                UnlockDifficulty();

                // 얼리 엑세스 안내 팝업 띄우기
                CoroutineNextTimer(15f, SpawnEarlyAcceseePopup);
            }
        }

        /// <summary>
        /// Bosses override this, calling it first and then checking for a first kill.
        /// </summary>
        protected virtual void AddedKillCount()
        {
            // 몬스터 처치 수 증가
            ProfileInfo.Statistics.RegisterKilledMonster(Name);
        }

        private void SetShieldColliderActive(bool active)
        {
            if (ShieldCollider != null)
            {
                ShieldCollider.enabled = active;
            }
        }

        private void RefreshDropItemList()
        {
            // BlockDropSpawn or any missing link leaves the drop list unchanged, with a warning.
            if (BlockDropSpawn || DropObjectSpawner == null ||
                GameApp.Instance == null || GameApp.Instance.gameManager == null || GameApp.Instance.gameManager.Stage == null)
            {
                Log.Warning(LogTags.ItemDrop, "캐릭터({0})의 드랍 아이템을 설정할 수 없습니다.", Name);
                return;
            }

            DropObjectSpawner.SetLevel();
            DropObjectSpawner.RefreshItemList();
        }

        /// <summary>
        /// Unlike SpawnDropItems, this ignores BlockDropSpawn.
        /// </summary>
        public void ForceSpawnDropItems()
        {
            if (DropObjectSpawner != null)
            {
                DropObjectSpawner.StartDrop();
            }
        }

        private void SpawnDropItems()
        {
            if (BlockDropSpawn)
            {
                return;
            }

            if (DropObjectSpawner != null)
            {
                DropObjectSpawner.StartDrop();
            }
        }

        private void SetAddGoldDrop()
        {
            if (DropObjectSpawner != null)
            {
                // The character's TargetGoldDropChance stat value is copied to the spawner.
                float gold = Stat.FindValue(StatNames.TargetGoldDropChance);
                DropObjectSpawner.SetTargetGoldDropChance(gold);
            }
        }

        private void AddExperience()
        {
            // Since this runs after a delay, a player who has died by then gets no experience, and
            // neither does a missing player or missing CharacterInfo.
            if (BlockDropEXP)
            {
                return;
            }

            if (CharacterManager.Instance.Player == null)
            {
                return;
            }

            if (!CharacterManager.Instance.Player.IsAlive)
            {
                return;
            }

            if (CharacterInfo == null)
            {
                return;
            }

            // 몬스터가 죽은 시점에 이미 생사 여부는 중요하지 않습니다. 경험치는 '처치'에만 의미가 있습니다.
            int experience = 0;
            // Elite and Unique share the elite table; a grade not listed leaves 0, which the check
            // below skips.
            switch (Grade)
            {
                case MonsterGrades.Normal:
                    experience = JsonDataManager.FindMonsterExp(Level);
                    break;
                case MonsterGrades.Elite:
                case MonsterGrades.Unique:
                    experience = JsonDataManager.FindEliteExp(Level);
                    break;
                case MonsterGrades.Boss:
                    experience = JsonDataManager.FindBossExp(Level);
                    break;
            }

            if (experience > 0)
            {
                CharacterInfo.AddExperience(experience);
            }
        }

        private void UnlockDifficulty()
        {
            // Only a Rilmozog kill can unlock a difficulty, and the notice appears only when
            // TryUnlockMaxDifficulty succeeds, showing the new maximum difficulty.
            if (Name == CharacterNames.Rilmozog && ProfileInfo.TryUnlockMaxDifficulty())
            {
                string text = JsonDataManager.FindStringClone("Difficulty_Unlock");
                string difficulty = ProfileInfo.MaxDifficulty.GetString();
                Resource.ResourcesManager.SpawnQuestNotice(string.Format(text, difficulty));
            }
        }

        private void SpawnEarlyAcceseePopup()
        {
            // NOTE: 현재는 릴모즉(베테) 보스 클리어하면 팝업 띄운다.
            if (Name == CharacterNames.Rilmozog)
            {
                UIManager.Instance.PopupManager.SpawnCenterPopup<UserInterface.UIEarlyAccessResultPopup>(UIPopupNames.EarlyAccessResult);
            }
        }

        public override void ApplyDamageFV(DamageResult damageResult)
        {
            // Tank and giant styles get no damage knockback at all, not even the base handling.
            if (CharacterStyleChecker.IsTank(Style) || CharacterStyleChecker.IsGiant(Style))
            {
                return;
            }

            base.ApplyDamageFV(damageResult);

            var forceVelocity = this.FindAbility<CharacterForceVelocity>();
            if (forceVelocity != null)
            {
                ForceVelocityAsset fv;
                if (CharacterStyleChecker.IsFlying(Style))
                {
                    fv = ScriptableDataManager.FindForceVelocity(FVNames.FlyingMonsterDamage);
                }
                else
                {
                    fv = ScriptableDataManager.FindForceVelocity(FVNames.MonsterDamage);
                }

                // Force applies only when the monster faces the attacker. With the attacker at x
                // 5, the monster at x 3 and facing right, false is passed; with the attacker to
                // the left and the monster facing left, true is passed. An attacker behind the
                // monster or at the same x gives no push.
                if (damageResult.Attacker.position.x > position.x &&
                    IsFacingRight)
                {
                    forceVelocity.StartForceVelocity(fv, false, this);
                }
                else if (damageResult.Attacker.position.x < position.x &&
                    !IsFacingRight)
                {
                    forceVelocity.StartForceVelocity(fv, true, this);
                }
            }
        }
    }
}
