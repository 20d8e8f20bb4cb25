using System.Reflection;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// D2: the cheat flags the developer GUI's Cheat tab sets are honoured where the game reads
    /// them. The flags are never stored, so each test turns them off again.
    /// </summary>
    public class CheatTests : GameTest
    {
        private GameCheat Cheat => Singleton<GameSetting>.Instance.Cheat;

        [TearDown]
        public void TurnCheatsOff()
        {
            Singleton<GameSetting>.Instance.Cheat = new GameCheat();
        }

        /// <summary> A skeleton's swing far above the player's life leaves it at 1 life. </summary>
        [Test]
        public void NotDeadKeepsPlayerAliveThroughLethalHit()
        {
            GameScene.StartGame();
            PlayerCharacter player = CombatScene.SpawnPlayer(0f, HitmarkNames.WeaponAttack1);
            MonsterCharacter monster = CombatScene.SpawnMonster(CharacterNames.SkeletonWarrior, 1f, HitmarkNames.SkeletonWarriorAttack);
            monster.Stat.Add(StatNames.PhysicalAttack, 10000f);
            Engine.Frames(3);
            Cheat.NotDead = true;

            CombatScene.Swing(monster, HitmarkNames.SkeletonWarriorAttack);

            Assert.AreEqual(1f, player.CurrentLife);
            Assert.IsTrue(player.IsAlive);
        }

        /// <summary> With InfinityDamage the frost arrow's cold hit executes the skeleton. </summary>
        [Test]
        public void InfinityDamageExecutesAColdHit()
        {
            GameScene.StartGame();
            PlayerCharacter player = CombatScene.SpawnPlayer(0f, HitmarkNames.FrostArrow);
            MonsterCharacter monster = CombatScene.SpawnMonster(CharacterNames.SkeletonWarrior, 1f, HitmarkNames.SkeletonWarriorAttack);
            Engine.Frames(3);
            Cheat.InfinityDamage = true;

            CombatScene.Swing(player, HitmarkNames.FrostArrow);

            Assert.IsFalse(monster.IsAlive);
        }

        /// <summary>
        /// The sword of fire rests 3 s after a cast; with NoCooldownTime the player casts it again
        /// at once, again and again (three casts a frame apart), the way CharacterHandleSkill tries
        /// and casts a bound skill.
        /// </summary>
        [Test]
        public void NoCooldownTimeLetsTheSkillBeCastAgainAtOnce()
        {
            GameScene.StartGame().GetSelectedCharacter().Skill.Learn(JsonDataManager.FindSkillDataClone(SkillNames.SwordOfFire));
            PlayerCharacter player = CombatScene.SpawnPlayer(0f, HitmarkNames.WeaponAttack1);
            Engine.Frames(3);
            Cheat.NoCooldownTime = true;

            for (int cast = 1; cast <= 3; cast++)
            {
                Assert.IsTrue(player.Skill.TryCast(SkillNames.SwordOfFire, true), "cast {0}", cast);
                player.Skill.DoCast(SkillNames.SwordOfFire);
                Engine.Frame();

                Assert.IsFalse(player.Skill.Find(SkillNames.SwordOfFire).IsCooldown, "after cast {0}", cast);
            }
        }

        /// <summary>
        /// The cheat keys stay off as the code sets them (Left Shift + G gives no gold); switched on,
        /// Left Shift + D hits the player with the DamageMyself hitmark.
        /// </summary>
        [Test]
        public void CheatKeysStayOff_ShiftDHitsThePlayerOnceOn()
        {
            VProfile profile = GameScene.StartGame();
            PlayerCharacter player = CombatScene.SpawnPlayer(0f, HitmarkNames.WeaponAttack1);
            GameCheater cheater = new GameObject("GameCheater").AddComponent<GameCheater>();
            Input.SetKey(KeyCode.LeftShift, true);
            Input.PressKey(KeyCode.G);
            Engine.Frames(3);

            Assert.IsFalse(cheater.gameObject.activeSelf);
            Assert.AreEqual(0, profile.Currency.Find(CurrencyNames.Gold));

            typeof(GameCheater).GetProperty("UseInputCheat", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(cheater, true);
            cheater.gameObject.SetActive(true);
            float life = player.CurrentLife;
            Input.PressKey(KeyCode.D);
            Engine.Frame();
            Assert.AreEqual(life - 10f, player.CurrentLife);
        }
    }
}
