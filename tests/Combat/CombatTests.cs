using NUnit.Framework;
using ObmeRix.Data;
using UnityEngine;

namespace ObmeRix.Tests
{
    public class CombatTests : GameTest
    {
        /// <summary>
        /// The swing's animation event switches on the WeaponAttack1 area; the skeleton takes the
        /// damage DamageCalculator computes (attack 40 less armor 5 / (5 + 451)) once per swing, the
        /// second swing kills it, and each hit shows the hitmark's hit effect.
        /// </summary>
        [Test]
        public void PlayerAttackDamagesAndKillsMonster()
        {
            CombatScene.StartGame();
            GameObject hitEffect = new GameObject("fx_hit");
            hitEffect.SetActive(false);
            hitEffect.AddComponent<VFX>().Duration = 0.5f;
            ScriptableDataManager.FindHitmark(HitmarkNames.WeaponAttack1).Data.DamageVFXPrefabs = new[] { hitEffect };
            PlayerCharacter player = CombatScene.SpawnPlayer(0f, HitmarkNames.WeaponAttack1);
            player.Stat.Add(StatNames.PhysicalAttack, 40f);
            MonsterCharacter monster = CombatScene.SpawnMonster(CharacterNames.SkeletonWarrior, 1.5f, HitmarkNames.SkeletonWarriorAttack);
            Engine.Frames(3);
            Assert.AreEqual(60f, monster.MaxLife);

            CombatScene.Swing(player, HitmarkNames.WeaponAttack1);

            Assert.AreEqual(60f - 40f * (1f - 5f / 456f), monster.CurrentLife, 0.01f);
            Assert.IsTrue(monster.IsAlive);
            Assert.AreEqual(1, Object.FindObjectsOfType<VFX>().Length, "the hitmark's hit effect");

            CombatScene.Swing(player, HitmarkNames.WeaponAttack1);

            Assert.AreEqual(0f, monster.CurrentLife);
            Assert.IsFalse(monster.IsAlive);
            Assert.AreEqual(CharacterConditions.Dead, monster.ConditionState.CurrentState);
            Assert.AreEqual(1, GameApp.GetSelectedProfile().Statistics.KilledMonsters["SkeletonWarrior"]);
        }

        /// <summary>
        /// An effect that the character's animation event spawns is taken back when the event's
        /// object is switched off, with DespawnOnDisabled set.
        /// </summary>
        [Test]
        public void AnimationEventEffectDespawnsWhenItsObjectIsSwitchedOff()
        {
            CombatScene.StartGame();
            PlayerCharacter player = CombatScene.SpawnPlayer(0f, HitmarkNames.WeaponAttack1);
            GameObject aura = new GameObject("fx_aura");
            aura.SetActive(false);
            aura.AddComponent<VFX>();
            GameObject effects = new GameObject("VFX Animation Event");
            effects.transform.SetParent(player.transform, false);
            VFXAnimationEvent animationEvent = effects.AddComponent<VFXAnimationEvent>();
            animationEvent.DespawnOnDisabled = true;
            animationEvent.SpawnDatas = new[] { new VisualEffectSpawnData { Effects = new[] { new VisualEffectData { Prefab = aura } } } };
            Engine.Frames(2);

            animationEvent.CallSpawnVisualEffectEvent(0);
            Assert.AreEqual(1, Object.FindObjectsOfType<VFX>().Length);

            effects.SetActive(false);
            Assert.AreEqual(0, Object.FindObjectsOfType<VFX>().Length);
        }

        /// <summary>
        /// The frost arrow's animation event launches the projectile; it flies toward the
        /// skeleton, hits it with its cold hitmark (magic attack 30, half the armor reduction for
        /// a magical hit) and despawns.
        /// </summary>
        [Test]
        public void ProjectileFliesAndHitsMonster()
        {
            CombatScene.StartGame();
            PlayerCharacter player = CombatScene.SpawnPlayer(0f, HitmarkNames.WeaponAttack1);
            player.Stat.Add(StatNames.MagicAttack, 30f);
            float magicAttack = player.Stat.FindValue(StatNames.MagicAttack);
            GameObject arrow = CombatScene.BuildLinearProjectilePrefab(ProjectileNames.FrostArrow, HitmarkNames.FrostArrow, 100f, SoundNames.Damage_Physical);
            CombatScene.AddLauncher(player, HitmarkNames.FrostArrow, arrow);
            MonsterCharacter monster = CombatScene.SpawnMonster(CharacterNames.SkeletonWarrior, 6f, HitmarkNames.SkeletonWarriorAttack);
            Engine.Frames(3);

            player.GetComponentInChildren<CharacterAttackAnimationEvent>().CallAttackAnimationEvent("FrostArrow");
            Projectiles.Projectile flying = Object.FindObjectOfType<Projectiles.Projectile>();
            Engine.RunFor(0.2f);

            Assert.Greater(flying.position.x, 1.5f, "moved toward the skeleton");
            Assert.AreEqual(60f, monster.CurrentLife, "not reached yet");

            Engine.RunFor(1f);

            Assert.AreEqual(60f - magicAttack * (1f - 0.5f * 5f / 456f), monster.CurrentLife, 0.01f);
            Assert.IsFalse(flying.gameObject.activeSelf, "despawned after the hit");
        }
    }
}
