using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P19: a quest gate takes the items it asks for, completes its quest, whose line shows, and
    /// opens; the quest stays completed in the save.
    /// </summary>
    public class QuestGateTests : GameTest
    {
        private const ItemNames MARK = ItemNames.BlackFalconMercenariesMark;
        private const QuestNames QUEST = QuestNames.BlackFalconMercenariesMark;

        private VProfile _profile;

        [SetUp]
        public void BuildScene()
        {
            _profile = GameScene.StartGame();
        }

        /// <summary>
        /// The gate as the stage prefab holds it, in the main scene's UI and camera rig; spawned
        /// with its stage as the main scene does, which initializes it.
        /// </summary>
        private static QuestGate SpawnGate()
        {
            WorldScene.BuildUI();
            WorldScene.BuildCameraRig();
            StageSystem prefab = WorldScene.BuildStagePrefab(StageNames.SourceOfSuccession);
            GameObject gateObject = GameScene.Child(prefab.gameObject, "Quest Gate");
            gateObject.AddComponent<BoxCollider2D>().isTrigger = true;
            QuestGate gate = gateObject.AddComponent<QuestGate>();
            gate.ItemName = MARK;
            gate.CompleteQuestName = QUEST;
            gate.UseLockOnStart = true;
            gate.AutoGetComponents();
            gate = WorldScene.SpawnStage(prefab).GetComponentInChildren<QuestGate>();
            Engine.RunFor(0.2f);
            return gate;
        }

        /// <summary> What the player's interaction does with the nearest object. </summary>
        private static void Interact(InteractionObject interaction)
        {
            if (interaction.TryOperate())
            {
                interaction.Operate();
            }
        }

        [Test]
        public void GateTakesTheMarkCompletesItsQuestAndTheQuestIsStillCompletedAfterTheNextBoot()
        {
            _profile.Inventory.AddItem(VItemGenerator.CreateItem(MARK));
            _profile.Inventory.AddItem(VItemGenerator.CreateItem(MARK));
            QuestGate gate = SpawnGate();
            Assert.IsTrue(gate.IsLocked);

            Interact(gate);

            Assert.IsFalse(_profile.Inventory.Contains(MARK));
            Assert.IsTrue(_profile.Quest.IsCompleted(QUEST));
            Assert.IsFalse(gate.IsLocked);
            // The completion line the character says (its prefab is not written here).
            Assert.IsNotEmpty(StringGetter.GetString("QuestNames_" + QUEST + "_Soliloquy"));

            GameApp.Instance.SaveGameData();
            Engine.Reset();
            GameApp.Create();

            VProfile loaded = GameApp.GetSelectedProfile();
            Assert.IsTrue(loaded.Quest.IsCompleted(QUEST));
            new GameObject("GameManager").AddComponent<GameManager>();
            Assert.IsFalse(SpawnGate().IsLocked);
        }
    }
}
