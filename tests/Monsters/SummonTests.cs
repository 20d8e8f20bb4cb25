/*
 * Checks that a summoner's spawner passes its summon spawners to the summon entity, that summon
 * animation events bring summons only up to the entity's MaxCount, and that the summoner's death
 * kills its summon. The summoner and both candidate summons are scene characters, each wrapped by
 * AddSpawner in its own BossCharacterSpawner.
 */
using NUnit.Framework;
using UnityEngine;

namespace ObmeRix.Tests
{
    public class SummonTests : GameTest
    {
        /// <summary>
        /// A summoner's summon entity (at most 1) gets its summons' spawners from the summoner's spawner:
        /// a summon event brings one, a second none, and the summoner's death takes it along. The
        /// spawners are BossCharacterSpawners holding scene characters (as in MonsterWaveTests).
        /// </summary>
        [Test]
        public void SummonerBringsItsSummonUpToMaxCountAndItsDeathTakesItAlong()
        {
            CombatScene.StartGame();
            MonsterScene.BuildUI();
            BossCharacter summoner = GameScene.BuildCharacter<BossCharacter>(CharacterNames.Rilmozog, Vector3.zero, new Vector2(1f, 2f));
            GameObject summon = GameScene.Child(summoner.gameObject, "Summon");
            summon.AddComponent<SummonSystem>();
            SummonEntity entity = GameScene.Child(summon, "Longmore").AddComponent<SummonEntity>();
            entity.Name = CharacterNames.Longmore;
            entity.MaxCount = 1;
            // The summon events are fired from the animation event component on the summoner's
            // "Model" child.
            TSCharacterAnimationEvent animationEvent = summoner.transform.Find("Model").gameObject.AddComponent<TSCharacterAnimationEvent>();
            animationEvent.AutoGetComponents();

            BossCharacter[] summons = new BossCharacter[2];
            CharacterSpawner[] summonSpawners = new CharacterSpawner[2];
            // Two candidate Longmores at x 3 and 4, each with its own spawner, give a second
            // summon somewhere to appear, so only MaxCount keeps it away.
            for (int i = 0; i < 2; i++)
            {
                summons[i] = GameScene.BuildCharacter<BossCharacter>(CharacterNames.Longmore, new Vector3(3f + i, 0f, 0f), new Vector2(1f, 2f));
                summonSpawners[i] = AddSpawner(summons[i], CharacterNames.Longmore);
            }
            BossCharacterSpawner spawner = AddSpawner(summoner, CharacterNames.Rilmozog);
            spawner.SummomName = CharacterNames.Longmore;
            spawner.SummomSpawners = summonSpawners;
            Engine.Frames(2);

            spawner.StartSpawnCharacter();
            // Two events against a MaxCount of 1: the first spawns one Longmore, the second must
            // spawn nothing.
            animationEvent.CallSummomAnimationEvent("Longmore");
            animationEvent.CallSummomAnimationEvent("Longmore");
            Engine.Frames(2);
            // The two flags differ only when exactly one of the two spawners has spawned its
            // character.
            Assert.AreNotEqual(summons[0].IsInitialized, summons[1].IsInitialized, "one summon, up to its MaxCount");
            BossCharacter summoned = summons[0].IsInitialized ? summons[0] : summons[1];
            Assert.IsTrue(summoned.IsAlive);

            summoner.MyVital.Life.Suicide();
            Engine.Frames(2);
            Assert.IsFalse(summoned.IsAlive);
        }

        /// <summary> A stage spawner of name holding the scene's own character, which it spawns. </summary>
        private static BossCharacterSpawner AddSpawner(BossCharacter character, CharacterNames name)
        {
            GameObject spawnerObject = new GameObject(name + " Spawner");
            // The spawner sits at the character's position; reparenting with worldPositionStays
            // true keeps the character where it was built.
            spawnerObject.transform.position = character.transform.position;
            character.transform.SetParent(spawnerObject.transform, true);
            character.gameObject.SetActive(true);
            BossCharacterSpawner spawner = spawnerObject.AddComponent<BossCharacterSpawner>();
            spawner.Name = name;
            spawner.BossCharacter = character;
            return spawner;
        }
    }
}
