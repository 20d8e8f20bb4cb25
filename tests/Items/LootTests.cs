using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P10: the player opens a treasure box; its drop spawner generates a Rare equipment item with
    /// its options from the sheets and drops it, and the player picks it up into the bag.
    /// </summary>
    public class LootTests : GameTest
    {
        [Test]
        public void TreasureBoxDropIsPickedUpIntoTheBag()
        {
            VProfile profile = GameScene.StartGame(CharacterNames.MagicSwordman);
            ItemsScene.BuildHUD();
            GameScene.BuildFloor(-5f, 5f);
            PlayerCharacter player = ItemsScene.BuildPlayer(CharacterNames.MagicSwordman);
            ItemsScene.BuildDropEquipmentPrefab();
            ItemsScene.BuildTreasureBox(player.transform.position + Vector3.right);
            Engine.Frames(2);

            ReInput.players.GetPlayer(0).PressButton("Interact");
            Engine.RunFor(0.5f);
            ReInput.players.GetPlayer(0).PressButton("Interact");
            Engine.Frames(2);

            VEquipment taken = (VEquipment)profile.Inventory.GetItems().Find(item => item.Grade == GradeNames.Rare);
            Assert.IsNotNull(taken);
            ItemOption[] subOptions = taken.GetTypeInOptions(ItemOptionTypes.Sub);
            Assert.AreEqual(2, subOptions.Length);
            Assert.AreNotEqual(subOptions[0].Name, subOptions[1].Name);
        }
    }
}
