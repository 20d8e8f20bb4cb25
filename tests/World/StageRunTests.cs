using System.Collections.Generic;
using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Equipment;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P22: a run's route over the areas, moving on through the stages, completing a stage, the
    /// difficulty boss, and death.
    /// </summary>
    public class StageRunTests : GameTest
    {
        private VProfile _profile;

        [SetUp]
        public void StartGame()
        {
            Start.Program.RegisterScenes();
            _profile = GameScene.NewProfile();
        }

        /// <summary> The lobby's Play button: a new run and the main scene. </summary>
        private void PlayFromLobby()
        {
            SceneManager.LoadScene("GameLobby");
            Engine.Frames(2);
            GlobalEvent.Send(GlobalEventType.CHANGE_GAME_MAIN_SCENE);
            Engine.RunFor(0.5f);
        }

        private static List<StageNames> StagesOf(VArea area)
        {
            List<StageNames> stages = new List<StageNames>();
            for (int i = 0; i < area.StageNameStrings.Count; i++)
            {
                stages.Add(area.FindAt(i));
            }
            return stages;
        }

        [Test]
        public void NewRunFromTheLobbyBuildsItsRouteOverTheAreasFromTheResurrectionMap()
        {
            PlayFromLobby();

            Assert.AreEqual("GameMain", SceneManager.GetActiveScene().name);
            VCharacterStage route = _profile.Stage;
            Assert.AreEqual(StageNames.SourceOfSuccession, route.CurrentStageName);
            Assert.AreEqual(StageMoveTypes.Death, route.MoveType);
            Assert.AreEqual(MapTypes.OutgameResurrection, route.MapType);

            Assert.AreEqual(9, route.Areas.Count);
            Assert.AreEqual(AreaNames.Cliffshire, route.Areas[0].AreaName);
            Assert.AreEqual(AreaNames.GallatinForest, route.Areas[1].AreaName);
            Assert.AreEqual(AreaNames.DarknessGraveyard, route.Areas[8].AreaName);
            CollectionAssert.AreEqual(new[] { StageNames.SourceOfSuccession }, StagesOf(route.Areas[0]));
            // The opening and second picks of the forest come first, then its later stages.
            CollectionAssert.AreEqual(new[] { StageNames.GallatinForest1, StageNames.GallatinForest2, StageNames.GallatinForest_Camp },
                StagesOf(route.Areas[1]));
            Assert.AreEqual(StageNames.GallatinForest1, route.GetNextStageName());
        }

        [Test]
        public void LeavingTheStageByItsExitMovesToTheNextStageAndTheMainSceneReloadsIntoIt()
        {
            PlayFromLobby();
            GameMainScene firstScene = Object.FindObjectOfType<GameMainScene>();
            WorldScene.BuildUI();
            WorldScene.BuildCameraRig();
            GameScene.BuildFloor(-5f, 20f);
            PlayerCharacter player = WorldScene.BuildPlayer(Vector3.zero);

            // The stage with its exit to the next stage, spawned as the main scene does: its
            // spawner places the player, whose spawn wakes the stage's trigger areas.
            StageSystem prefab = WorldScene.BuildStagePrefab(StageNames.SourceOfSuccession);
            WorldScene.AddExit(prefab.gameObject, 10f, Milestone.Destinations.Next);
            WorldScene.SpawnStage(prefab);
            Engine.RunFor(0.2f);

            player.transform.position = new Vector3(10f, 0f, 0f);
            Engine.RunFor(0.5f);

            Assert.AreEqual(StageNames.GallatinForest1, _profile.Stage.CurrentStageName);
            Assert.AreEqual(StageNames.SourceOfSuccession, _profile.Stage.PrevStageName);
            Assert.AreEqual(StageMoveTypes.Run, _profile.Stage.MoveType);
            // Entering the forest's first stage counts one more try at the run.
            Assert.AreEqual(1, _profile.Statistics.ChallengeCount);
            GameMainScene reloaded = Object.FindObjectOfType<GameMainScene>();
            Assert.IsNotNull(reloaded);
            Assert.AreNotSame(firstScene, reloaded);
            Assert.AreEqual("GameMain", SceneManager.GetActiveScene().name);
        }

        [Test]
        public void KillingTheDifficultyBossCompletesItsStageWhichUnlocksItsExitAndSavesTheNextDifficulty()
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            _profile.Stage.Initialize(false);
            _profile.Stage.MoveToNextStage(StageNames.TempleOfLight_Boss);
            WorldScene.BuildUI();
            WorldScene.BuildCameraRig();
            GameScene.BuildFloor(-5f, 20f);
            StageSystem prefab = WorldScene.BuildStagePrefab(StageNames.TempleOfLight_Boss);
            prefab.UseForceRegisterCompleteEvent = true;
            WorldScene.AddBoss(prefab.gameObject, CharacterNames.Rilmozog, 4f);
            WorldScene.AddExit(prefab.gameObject, 15f, Milestone.Destinations.Next);
            PlayerCharacter player = WorldScene.BuildPlayer(Vector3.zero);

            // Spawned as the main scene does, the stage places the player and locks its exit.
            StageSystem stage = WorldScene.SpawnStage(prefab);
            Engine.RunFor(0.2f);
            Milestone exit = stage.GetComponentInChildren<Milestone>();
            Assert.IsTrue(exit.IsLocked);
            // The boss area starts the boss when the player walks in.
            BossCharacterSpawner spawner = stage.GetComponentInChildren<BossCharacterSpawner>();
            spawner.StartSpawnCharacter();
            Engine.RunFor(0.2f);

            // A strong swordman, so the fight is short.
            player.Stat.Add(StatNames.PhysicalAttack, 1000f, player);
            GameScene.StrikeToDeath(player, spawner.BossCharacter, HitmarkNames.WeaponAttack1, 1000);
            Engine.RunFor(0.5f);

            Assert.IsFalse(spawner.BossCharacter.IsAlive);
            Assert.IsFalse(exit.IsLocked);
            Assert.AreEqual(DifficultyLevels.Nightmare, _profile.MaxDifficulty);
            VProfile saved = GameData.Load().GetSelectedProfile();
            Assert.AreEqual(DifficultyLevels.Nightmare, saved.MaxDifficulty);
            Assert.AreEqual(StageNames.TempleOfLight_Boss, saved.Stage.CurrentStageName);
        }

        [Test]
        public void DeathEndsTheRunWithAFreshRouteFromTheResurrectionMapWhichTheDeathPopupReloadsInto()
        {
            PlayFromLobby();
            // On to the forest, whose first stage is cleared.
            _profile.Stage.MoveToNextStage();
            _profile.Stage.SetStageProgress(StageProgress.Completed);
            WorldScene.BuildUI();
            GameScene.BuildFloor(-5f, 20f);
            PlayerCharacter player = WorldScene.BuildPlayer(Vector3.zero);
            GameMainScene firstScene = Object.FindObjectOfType<GameMainScene>();

            player.MyVital.Life.Suicide();
            Engine.Frames(2);

            Assert.AreEqual(1, _profile.Statistics.DeathCount);
            Assert.AreEqual(StageNames.SourceOfSuccession, _profile.Stage.CurrentStageName);
            Assert.AreEqual(StageMoveTypes.Death, _profile.Stage.MoveType);
            Assert.AreEqual(MapTypes.OutgameResurrection, _profile.Stage.MapType);
            Assert.AreEqual(StageProgress.None, _profile.Stage.Stages.Find(x => x.StageName == StageNames.GallatinForest1).Progress);

            // The death popup, as the popup manager opens it, moves on after its delay.
            UIDeathPopup popup = new GameObject("UIDeathPopup").AddComponent<UIDeathPopup>();
            popup.DelayTimeForMoveToTitle = 1f;
            popup.Open();
            Engine.RunFor(1.5f);

            Assert.AreNotSame(firstScene, Object.FindObjectOfType<GameMainScene>());
            Assert.AreEqual(StageNames.SourceOfSuccession, _profile.Stage.CurrentStageName);
        }
    }
}
