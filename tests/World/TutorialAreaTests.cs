using NUnit.Framework;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P21: walking into a tutorial area shows its tutorial and records it, once; with tutorials
    /// switched off in the play options it shows nothing.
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
            GameScene.BuildFloor(-5f, 20f);
            _player = WorldScene.BuildPlayer(Vector3.zero);
        }

        /// <summary>
        /// A stage holding its player spawner and the interaction tutorial's area at x 5, spawned
        /// as the stage does: the spawner places the player, whose spawn wakes the area.
        /// </summary>
        private TutorialAreaEvent SpawnStageWithTutorialArea()
        {
            GameObject stage = new GameObject("Stage");
            stage.SetActive(false);
            PlayerCharacterSpawner spawner = GameScene.Child(stage, "PlayerCharacterSpawner").AddComponent<PlayerCharacterSpawner>();
            TutorialAreaEvent area = WorldScene.AddArea<TutorialAreaEvent>(stage, "Tutorial Area", 5f, new Vector2(2f, 4f));
            area.Name = TutorialNames.Interact;
            area.UseInteraction = true;
            stage.SetActive(true);
            Engine.Frames(2);

            spawner.Initialize();
            Engine.RunFor(0.2f);
            return area;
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

        [Test]
        public void WithTutorialsSwitchedOffEnteringTheAreaShowsAndRecordsNothing()
        {
            Singleton<GameSetting>.Instance.Play.UseTutorial = false;
            SpawnStageWithTutorialArea();

            WalkTo(5f);

            Assert.IsFalse(_profile.Tutorial.CheckCompleted(TutorialNames.Interact));
        }
    }
}
