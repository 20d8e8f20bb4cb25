using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P10: a treasure box's drop table rolls an equipment drop, the item is generated with its
    /// grade and options from the sheets, and the player picks the dropped item up into the bag.
    /// </summary>
    public class LootTests : GameTest
    {
        [Test]
        public void RolledEquipmentDropIsPickedUpIntoTheBag()
        {
            VProfile profile = GameScene.StartGame(CharacterNames.MagicSwordman);
            ItemsScene.BuildHUD();
            PlayerCharacter player = ItemsScene.BuildPlayer(CharacterNames.MagicSwordman);
            Engine.Frames(2);

            // The box's spawner: which kinds drop, then level, grade and item as it spawns one.
            DropItemData dropData = JsonDataManager.FindItemDropDataClone(DropSpawnerNames.TreasureBox);
            ItemDropTypes[] dropTypes = new ItemDrop().DetermineDropItems(dropData);
            CollectionAssert.Contains(dropTypes, ItemDropTypes.Equip);
            int itemLevel = VItemGenerator.PickItemLevelInRange(profile.GetItemLevelByCurrentDifficulty());
            GradeNames grade = VItemGenerator.PickGrade(DropSpawnerNames.TreasureBox);
            ItemNames itemName = VItemGenerator.PickEquipment(grade, itemLevel, dropData.EquipmentSlots);
            VEquipment item = VItemGenerator.CreateEquipment(itemName, itemLevel, grade);

            Assert.AreEqual(ItemNames.OneHandedSword2, item.Name);
            Assert.AreEqual(GradeNames.Rare, item.Grade);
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
