using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P10: an equipment item is generated with its grade and options from the sheets, and the
    /// player picks its drop up into the bag. A drop spawner's equipment (TSDropObjectSpawner,
    /// with the slots of its drop type) comes out of the unwritten drop prefab, which loads as
    /// null, so the drop here is assembled as that prefab holds it.
    /// </summary>
    public class LootTests : GameTest
    {
        [Test]
        public void DroppedEquipmentIsPickedUpIntoTheBag()
        {
            VProfile profile = GameScene.StartGame(CharacterNames.MagicSwordman);
            ItemsScene.BuildHUD();
            PlayerCharacter player = ItemsScene.BuildPlayer(CharacterNames.MagicSwordman);
            Engine.Frames(2);

            VEquipment item = VItemGenerator.CreateEquipment(ItemNames.OneHandedSword2, 1, GradeNames.Rare);
            Assert.AreEqual(12f, item.FindStatOption(StatNames.MagicAttack, ItemOptionTypes.Base).Value);
            ItemOption[] subOptions = item.GetTypeInOptions(ItemOptionTypes.Sub);
            Assert.AreEqual(2, subOptions.Length);
            Assert.AreNotEqual(subOptions[0].Name, subOptions[1].Name);
            Assert.That(subOptions[0].Value, Is.InRange(2f, 5f));

            // The drop lands at the player's feet; the player picks it up with Interact.
            ItemsScene.SpawnDropEquipment(item, player.transform.position);
            Engine.Frames(3);
            ReInput.players.GetPlayer(0).PressButton("Interact");
            Engine.Frames(2);

            VItem taken = profile.Inventory.FindItem(item.SID);
            Assert.IsNotNull(taken);
            // The weapon slot holds the starting sword, so the new sword goes to the first bag slot.
            Assert.AreEqual(0, taken.SlotIndex);
            Assert.AreEqual(ItemNames.OneHandedSword1, profile.Inventory.FindEquipedName(EquipmentSlotTypes.Weapons));
        }
    }
}
