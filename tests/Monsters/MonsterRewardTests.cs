using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using UnityEngine;

namespace ObmeRix.Tests
{
    public class MonsterRewardTests : GameTest
    {
        private PlayerCharacter _player;
        private MonsterCharacter _monster;

        /// <summary>
        /// In the Gallatin cave (treasure class 3) a skeleton comes in at level 3; the player's kill
        /// is counted at once, and the monster's experience for level 3 arrives after the loot delay.
        /// </summary>
        [Test]
        public void PlayerKillCountsAndGivesExperienceAfterDelay()
        {
            SpawnInCave();

            Assert.AreEqual(3, _monster.Level);
            Assert.AreEqual(140f, _monster.MaxLife, "level 3 life from the CharacterStat sheet");

            Assert.IsTrue(GameScene.StrikeToDeath(_player, _monster, HitmarkNames.WeaponAttack1));
            Assert.AreEqual(1, GameApp.GetSelectedProfile().Statistics.GetKillCount(CharacterNames.SkeletonWarrior));
            Assert.AreEqual(0, GameApp.GetSelectedCharacter().Experience, "experience waits for the loot delay");

            Engine.RunFor(1.2f);
            VCharacter character = GameApp.GetSelectedCharacter();
            int gained = character.Experience + (character.Level > 1 ? JsonDataManager.FindPlayerNextExp(1) : 0);
            Assert.AreEqual(30, gained, "the ExperienceMonster row of treasure class 3 (a level-up keeps the surplus)");
        }

        /// <summary>
        /// No reward without a living player killer: a monster that dies by itself (as monsters
        /// do when their boss falls) gives nothing, and a player who dies before the delay ends
        /// keeps the kill but gets no experience.
        /// </summary>
        [Test]
        public void NoExperienceWithoutLivingPlayerKiller()
        {
            SpawnInCave();
            _monster.MyVital.Life.Suicide();
            Engine.RunFor(1.2f);
            Assert.AreEqual(0, GameApp.GetSelectedProfile().Statistics.GetKillCount(CharacterNames.SkeletonWarrior));
            Assert.AreEqual(0, GameApp.GetSelectedCharacter().Experience);

            MonsterCharacter second = SpawnSkeleton(4f);
            Assert.IsTrue(GameScene.StrikeToDeath(_player, second, HitmarkNames.WeaponAttack1));
            _player.MyVital.Life.Suicide();
            Engine.RunFor(1.2f);
            Assert.AreEqual(1, GameApp.GetSelectedProfile().Statistics.GetKillCount(CharacterNames.SkeletonWarrior));
            Assert.AreEqual(0, GameApp.GetSelectedCharacter().Experience);
        }

        /// <summary>
        /// Longmore falls in the Gallatin forest while the purified horn's quest is open: its drop
        /// spawner leaves its core, the player opens it and the core's open clip drops what it
        /// holds: the fallen horn, taken into the bag, and the core's own loot.
        /// </summary>
        [Test]
        public void LongmoresCoreGivesTheFallenHornAndItsLoot()
        {
            CombatScene.StartGame();
            // The boss's gauges, the Notice canvas and the popup manager that the bag's refresh reaches.
            GameScene.BuildUI(new[] { CanvasOrderNames.HUD, CanvasOrderNames.Notice }, gauges: true);
            VProfile profile = GameApp.GetSelectedProfile();
            profile.Stage.CurrentAreaName = AreaNames.GallatinForest;
            GameApp.Instance.gameManager.SetStage(new GameObject("Stage").AddComponent<StageSystem>());
            ItemsScene.BuildDropPrefab<DropQuest>("DropQuestItem", mover: true);
            ItemsScene.BuildDropPrefab<DropCurrency>("DropCurrency", mover: true);
            MonsterScene.BuildBossCorePrefab();
            _player = MonsterScene.SpawnPlayer(0f);
            BossCharacter longmore = MonsterScene.BuildMonster<BossCharacter>(CharacterNames.Longmore, 2f, HitmarkNames.LongmoreAttack1);
            longmore.LootItemDelayTime = 0.5f;
            GameScene.Child(longmore.gameObject, "DropObjectSpawner").AddComponent<TSDropObjectSpawner>().Name = DropSpawnerNames.BossMonster;
            GameScene.Spawn(longmore);
            Assert.IsFalse(profile.Quest.IsCompleted(QuestNames.PurifiedTreeSpiritHorn));

            Assert.IsTrue(GameScene.StrikeToDeath(_player, longmore, HitmarkNames.WeaponAttack1, 500));
            Engine.RunFor(2f);
            BossCore core = Object.FindObjectOfType<BossCore>();
            int gold = profile.Currency.Find(CurrencyNames.Gold);
            Assert.IsTrue(core.TryOperate());
            core.Operate();
            // The core's open clip calls its drop event.
            core.GetComponentInChildren<DropBossAnimationEvent>().CallDropAnimationEvent();
            Engine.RunFor(1.5f);

            Assert.IsTrue(profile.Inventory.Contains(ItemNames.FallenLongmoresHorn));
            Assert.Greater(profile.Currency.Find(CurrencyNames.Gold), gold, "the core's own drop");
        }

        /// <summary>
        /// Each grade that a monster's, an elite's, a boss's or a boss core's loot table weighs
        /// finds equipment in the table's slots for both classes at every item level.
        /// </summary>
        [Test]
        public void EveryWeightedLootGradeFindsEquipment()
        {
            foreach (CharacterNames characterName in new[] { CharacterNames.MagicSwordman, CharacterNames.Berserker })
            {
                GameScene.NewProfile(characterName);
                foreach (DropSpawnerNames table in new[] { DropSpawnerNames.Monster, DropSpawnerNames.EliteMonster, DropSpawnerNames.BossMonster, DropSpawnerNames.BossCore })
                {
                    DropItemData data = JsonDataManager.FindItemDropDataClone(table);
                    float[] weights = { data.Normal, data.Magic, data.Rare, data.Legendary };
                    for (int level = 1; level <= 10; level++)
                    {
                        for (int i = 0; i < weights.Length; i++)
                        {
                            GradeNames grade = (GradeNames)(i + 1);
                            Assert.IsTrue(weights[i] == 0f || VItemGenerator.PickEquipment(grade, level, data.EquipmentSlots) != ItemNames.None,
                                $"{characterName} {table} {grade} {level}");
                        }
                    }
                }
            }
        }

        /// <summary> The run is in the Gallatin cave, whose stage is the game manager's; the player stands next to a skeleton. </summary>
        private void SpawnInCave()
        {
            CombatScene.StartGame();
            GameApp.GetSelectedProfile().Stage.CurrentAreaName = AreaNames.GallatinCave;
            GameApp.Instance.gameManager.SetStage(new GameObject("Stage").AddComponent<StageSystem>());
            _player = MonsterScene.SpawnPlayer(0f);
            _monster = SpawnSkeleton(2f);
        }

        /// <summary> A skeleton with its drop spawner and loot delays, as its prefab holds them. </summary>
        private static MonsterCharacter SpawnSkeleton(float x)
        {
            MonsterCharacter monster = MonsterScene.BuildMonster<MonsterCharacter>(CharacterNames.SkeletonWarrior, x, HitmarkNames.SkeletonWarriorAttack);
            monster.LootItemDelayTime = 0.5f;
            monster.LootEXPDelayTime = 1f;
            GameScene.Child(monster.gameObject, "DropObjectSpawner").AddComponent<TSDropObjectSpawner>().Name = DropSpawnerNames.Monster;
            monster.AutoGetComponents();
            GameScene.Spawn(monster);
            return monster;
        }
    }
}
