using NUnit.Framework;
using ObmeRix.Data;
using UnityEngine;

namespace ObmeRix.Tests
{
    public class GrowthTests : GameTest
    {
        /// <summary>
        /// A level 1 skeleton's 10 EXP reaches the level 1 threshold: level 2, the surplus kept, a skill
        /// point, and the growth (Life +10, Resource +5) raises the maxima while spent life stays spent.
        /// </summary>
        [Test]
        public void KillExperienceLevelsUpCharacter()
        {
            CombatScene.StartGame();
            PlayerCharacter built = GameScene.BuildCharacter<PlayerCharacter>(CharacterNames.MagicSwordman, Vector3.zero, new Vector2(1f, 2f));
            built.transform.Find("Vital").gameObject.AddComponent<Mana>();
            GameScene.AddAttack(built, HitmarkNames.WeaponAttack1, new Vector2(3f, 2f));
            PlayerCharacter player = GameScene.Spawn(built);
            player.Stat.Add(StatNames.PhysicalAttack, 100f);
            player.MyVital.Life.SetCurrentValueByPercentage(0.6f);
            player.MyVital.SkillResource.UseCurrentValue(30);
            MonsterCharacter monster = CombatScene.SpawnMonster(CharacterNames.SkeletonWarrior, 1.5f, HitmarkNames.SkeletonWarriorAttack);
            VCharacter info = GameApp.GetSelectedCharacter();
            int points = info.Skill.GetTotalRemainingPoint();
            Engine.Frames(3);

            CombatScene.Swing(player, HitmarkNames.WeaponAttack1);

            Assert.IsFalse(monster.IsAlive);
            Assert.AreEqual(2, info.Level);
            Assert.AreEqual(0, info.Experience);
            Assert.AreEqual(points + 1, info.Skill.GetTotalRemainingPoint());
            Assert.AreEqual(2, player.Level);
            Assert.AreEqual(new[] { 70f, 110f, 70f, 105f }, new[] { player.CurrentLife, player.MaxLife, player.MyVital.SkillResource.Current, player.MyVital.SkillResource.Max });

            // The developer GUI's level down takes the growth off again.
            info.LevelDown();
            Assert.AreEqual(new[] { 1f, 100f, 100f }, new[] { player.Level, player.MaxLife, player.MyVital.SkillResource.Max });
        }

        /// <summary>
        /// A learned skill brings its passive, which listens for a potion being taken: equipping
        /// a new potion fires it, its buff adds 20 Life for its 10 seconds and the Life drops back
        /// when the buff ends.
        /// </summary>
        [Test]
        public void PassiveOnTakePotionBuffsLifeForItsDuration()
        {
            CombatScene.StartGame();
            PlayerCharacter player = CombatScene.SpawnPlayer(0f, HitmarkNames.WeaponAttack1);
            Engine.Frames(2);
            float maxLife = player.MaxLife;

            GameApp.GetSelectedCharacter().Skill.Learn(JsonDataManager.FindSkillDataClone(SkillNames.SatiationIncreaseLife));
            Engine.Frames(2);
            Assert.AreEqual(maxLife, player.MaxLife, "the passive waits for its trigger");

            GameApp.GetSelectedProfile().Potion.SetPotion1Name(PotionNames.LowQualityHealingPotion);
            Engine.Frames(2);

            Assert.IsTrue(player.Buff.ContainsKey(BuffNames.SatiationIncreaseLife));
            Assert.AreEqual(maxLife + 20f, player.MaxLife);

            Engine.RunFor(9f);
            Assert.AreEqual(maxLife + 20f, player.MaxLife);

            Engine.RunFor(1.5f);
            Assert.IsFalse(player.Buff.ContainsKey(BuffNames.SatiationIncreaseLife));
            Assert.AreEqual(maxLife, player.MaxLife);
        }

        /// <summary>
        /// Vitality turns into life through LifeByVIT (1 a point) and raises the maximum life.
        /// </summary>
        [Test]
        public void VitalityRaisesMaxLife()
        {
            CombatScene.StartGame();
            PlayerCharacter player = CombatScene.SpawnPlayer(0f, HitmarkNames.WeaponAttack1);
            float maxLife = player.MaxLife;

            player.Stat.Add(StatNames.Vitality, 10f);

            Assert.AreEqual(maxLife + 10f, player.MaxLife);
        }
    }
}
