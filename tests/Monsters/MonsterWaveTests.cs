using NUnit.Framework;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.Tests
{
    public class MonsterWaveTests : GameTest
    {
        /// <summary>
        /// A kill wave of two rounds: round 1 spawns its two monsters one second apart, round 2 spawns
        /// once both are dead, and the wave completes when round 2 dies. Each spawner is a
        /// BossCharacterSpawner, which spawns the scene's own monster without a prefab.
        /// </summary>
        [Test]
        public void KillWaveSpawnsEachRoundAndCompletesWhenAllDie()
        {
            CombatScene.StartGame();
            MonsterScene.BuildUI();
            PlayerCharacter player = MonsterScene.SpawnPlayer(0f, 1000f);

            GameObject waveObject = new GameObject("MonsterWave");
            BossCharacter[] round1 = AddRound(waveObject, "Round 1", 4f, 5f);
            BossCharacter[] round2 = AddRound(waveObject, "Round 2", 6f);
            MonsterWaveOfKill wave = waveObject.AddComponent<MonsterWaveOfKill>();
            wave.IntervalTimePerWave = 1f;
            wave.OnCompleteEvent = new UnityEvent();
            int completions = 0;
            wave.RegisterCompleteEvent(() => completions++);
            Engine.Frames(2);

            // The stage activates its waves; the trials box starts this one.
            wave.Activate();
            wave.StartSpawn();
            Engine.RunFor(1.5f);
            Assert.IsTrue(round1[0].IsAlive && round1[1].IsAlive);
            Assert.IsFalse(round2[0].IsInitialized, "round 2 waits for round 1");
            Assert.AreEqual(2, CharacterManager.Instance.MonsterCount);

            Assert.IsTrue(GameScene.StrikeToDeath(player, round1[0], HitmarkNames.WeaponAttack1));
            Engine.RunFor(1.5f);
            Assert.IsFalse(round2[0].IsInitialized, "one of round 1 still lives");

            Assert.IsTrue(GameScene.StrikeToDeath(player, round1[1], HitmarkNames.WeaponAttack1));
            Engine.RunFor(1.5f);
            Assert.AreEqual(1, wave.WaveIndex);
            Assert.IsTrue(round2[0].IsAlive);
            Assert.AreEqual(0, completions);

            Assert.IsTrue(GameScene.StrikeToDeath(player, round2[0], HitmarkNames.WeaponAttack1));
            Engine.Frames(2);
            Assert.IsTrue(wave.IsCompleted);
            Assert.AreEqual(1, completions);
            Assert.AreEqual(3, wave.GetDespawnedCharacterCount());
        }

        /// <summary> The player's death ends the wave's spawning: the round's second monster never comes. </summary>
        [Test]
        public void PlayerDeathStopsWaveSpawning()
        {
            CombatScene.StartGame();
            MonsterScene.BuildUI();
            PlayerCharacter player = MonsterScene.SpawnPlayer(0f);
            GameObject waveObject = new GameObject("MonsterWave");
            BossCharacter[] round = AddRound(waveObject, "Round 1", 4f, 5f);
            MonsterWaveOfKill wave = waveObject.AddComponent<MonsterWaveOfKill>();
            Engine.Frames(2);

            wave.Activate();
            wave.StartSpawn();
            Engine.Frames(2);
            Assert.IsTrue(round[0].IsAlive);

            player.MyVital.Life.Suicide();
            Engine.RunFor(2f);
            Assert.IsFalse(round[1].IsInitialized);
            Assert.IsFalse(wave.IsProress);
        }

        /// <summary>
        /// A wave of two with at most one elite, over two elite spawners and a normal one: the first
        /// elite spawner spawns, the elite limit skips the second, and the normal one spawns the last.
        /// </summary>
        [Test]
        public void WaveSpawnsOnlyItsCountAndEliteCount()
        {
            CombatScene.StartGame();
            MonsterScene.BuildUI();
            MonsterScene.SpawnPlayer(0f);
            GameObject waveObject = new GameObject("MonsterWave");
            BossCharacter[] round = AddRound(waveObject, "Round 1", 4f, 5f, 6f);
            round[0].GetComponentInParent<CharacterSpawner>().UseEliteSpawn = true;
            round[1].GetComponentInParent<CharacterSpawner>().UseEliteSpawn = true;
            MonsterWaveOfKill wave = waveObject.AddComponent<MonsterWaveOfKill>();
            // The wave's inspector counts.
            wave.Waves[0].SpawnCount = 2;
            wave.Waves[0].SpawnEliteCount = 1;
            Engine.Frames(2);

            wave.Activate();
            wave.StartSpawn();
            Engine.RunFor(4f);
            Assert.AreEqual(2, CharacterManager.Instance.MonsterCount);
            Assert.IsTrue(round[0].IsAlive, "one elite spawns");
            Assert.IsFalse(round[1].IsInitialized, "the elite limit is one");
            Assert.IsTrue(round[2].IsAlive, "the normal spawner fills the count");
        }

        /// <summary> A child group of the wave with one spawner per position, each holding its monster. </summary>
        private static BossCharacter[] AddRound(GameObject wave, string name, params float[] xs)
        {
            GameObject round = GameScene.Child(wave, name);
            BossCharacter[] monsters = new BossCharacter[xs.Length];
            for (int i = 0; i < xs.Length; i++)
            {
                GameObject spawnerObject = GameScene.Child(round, "Spawner " + i);
                spawnerObject.transform.position = new Vector3(xs[i], 0f, 0f);

                monsters[i] = MonsterScene.BuildMonster<BossCharacter>(CharacterNames.Longmore, xs[i], HitmarkNames.LongmoreAttack1);
                monsters[i].transform.SetParent(spawnerObject.transform, true);
                monsters[i].gameObject.SetActive(true);

                BossCharacterSpawner spawner = spawnerObject.AddComponent<BossCharacterSpawner>();
                spawner.AutoGetComponents();
                spawner.AutoSetting();
            }
            return monsters;
        }
    }
}
