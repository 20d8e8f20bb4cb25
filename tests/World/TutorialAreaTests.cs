using NUnit.Framework;
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P21: walking into a tutorial area shows its tutorial and records it, once.
    /// </summary>
    public class TutorialAreaTests : GameTest
    {
        private VProfile _profile;
        private PlayerCharacter _player;

        [SetUp]
        public void BuildScene()
        {
            _profile = GameScene.StartGame();
            WorldScene.BuildUI();
            WorldScene.BuildCameraRig();
            GameScene.BuildFloor(-5f, 20f);
            _player = WorldScene.BuildPlayer(Vector3.zero);
        }

        /// <summary>
        /// A stage prefab holding the interaction tutorial's area at x 5, spawned as the main scene
        /// does: the stage's own player spawner places the player, whose spawn wakes the area.
        /// </summary>
        private TutorialAreaEvent SpawnStageWithTutorialArea()
        {
            StageSystem prefab = WorldScene.BuildStagePrefab(StageNames.SourceOfSuccession);
            TutorialAreaEvent area = WorldScene.AddArea<TutorialAreaEvent>(prefab.gameObject, "Tutorial Area", 5f, new Vector2(2f, 4f));
            area.Name = TutorialNames.Interact;
            area.UseInteraction = true;
            StageSystem stage = WorldScene.SpawnStage(prefab);
            Engine.RunFor(0.2f);
            return stage.GetComponentInChildren<TutorialAreaEvent>();
        }

        private void WalkTo(float x)
        {
            _player.transform.position = new Vector3(x, 0f, 0f);
            Engine.RunFor(0.2f);
        }

        [Test]
        public void EnteringTheAreaShowsItsTutorialOnceAndRecordsIt()
        {
            TutorialAreaEvent area = SpawnStageWithTutorialArea();
            Assert.IsTrue(area.IsActive);

            WalkTo(5f);

            Assert.IsTrue(_profile.Tutorial.CheckCompleted(TutorialNames.Interact));

            // The next stage's area of the same tutorial stays off.
            WalkTo(0f);
            TutorialAreaEvent nextArea = SpawnStageWithTutorialArea();
            Assert.IsFalse(nextArea.IsActive);
        }
    }
}
