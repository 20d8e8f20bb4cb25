using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P11: an equipped item adds its stats and unequipping takes them back; a discarded item leaves
    /// the inventory; the save keeps the equipment; the sort button packs the bag by item kind.
    /// </summary>
    public class EquipmentTests : GameTest
    {
        [Test]
        public void EquippedHelmetAddsArmorAndIsKeptBySave()
        {
            VProfile profile = GameScene.StartGame(CharacterNames.MagicSwordman);
            ItemsScene.BuildHUD();
            PlayerCharacter player = ItemsScene.BuildPlayer(CharacterNames.MagicSwordman);
            Engine.Frames(2);
            float armor = player.Stat.FindValue(StatNames.Armor);

            // Into the bag, then onto the helmet slot as the equipment tile does.
            VItem helmet = VItemGenerator.CreateEquipment(ItemNames.Helmet1, 1, GradeNames.Normal);
            profile.Inventory.AddItem(helmet);
            Assert.IsTrue(profile.Inventory.CheckEquipable(helmet.Name, CharacterNames.MagicSwordman, EquipmentSlotTypes.Helmet));
            profile.Inventory.Equip(CharacterNames.MagicSwordman, EquipmentSlotTypes.Helmet, helmet);
            Assert.AreEqual(helmet, profile.Inventory.FindEquiped(EquipmentSlotTypes.Helmet));
            Assert.AreEqual(armor + 8f, player.Stat.FindValue(StatNames.Armor));

            profile.Inventory.Unequip((SID)helmet.SID);
            Assert.IsNull(profile.Inventory.FindEquiped(EquipmentSlotTypes.Helmet));
            Assert.AreEqual(armor, player.Stat.FindValue(StatNames.Armor));

            profile.Inventory.Equip(CharacterNames.MagicSwordman, EquipmentSlotTypes.Helmet, helmet);

            // The discard key on a bag item throws it to the ground, out of the inventory.
            VItem sword = VItemGenerator.CreateEquipment(ItemNames.OneHandedSword2, 1, GradeNames.Normal);
            UIInventoryHandler.TakeItem(sword);
            Assert.AreEqual(sword, profile.Inventory.FindItem(sword.SID));
            UIInventoryHandler.ThrowGroundItem(sword);
            Assert.IsNull(profile.Inventory.FindItem(sword.SID));
            GameApp.Instance.SaveGameData();

            // Second boot: the saved helmet is still worn, the discarded sword gone, and the new
            // player wears the helmet's armor.
            Engine.Reset();
            GameApp.Create();
            VProfile loaded = ItemsScene.ContinueGame();
            ItemsScene.BuildHUD();
            VItem loadedHelmet = loaded.Inventory.FindEquiped(EquipmentSlotTypes.Helmet);
            Assert.AreEqual(helmet.SID, loadedHelmet.SID);
            Assert.IsNull(loaded.Inventory.FindItem(sword.SID));
            PlayerCharacter loadedPlayer = ItemsScene.BuildPlayer(CharacterNames.MagicSwordman);
            Engine.Frames(2);
            Assert.AreEqual(armor + 8f, loadedPlayer.Stat.FindValue(StatNames.Armor));
        }

        /// <summary>
        /// With the inventory open (the popup manager's right popup), the sort button orders the
        /// shown tab's items by level, then by sub-category, and renumbers their slots from 0.
        /// </summary>
        [Test]
        public void SortButtonPacksTheBagInSubCategoryOrder()
        {
            VProfile profile = GameScene.NewProfile();
            UIManager ui = ItemsScene.BuildHUD();
            // The manager holds the spawned inventory as its right popup. Its Open is left out: it
            // reaches the status panel, rune group and wearable display, which the sort does not.
            UIInventoryPopup inventory = ItemsScene.BuildInventoryPopup(10);
            ui.PopupManager.RightPopup = inventory;
            VItem helmet = VItemGenerator.CreateEquipment(ItemNames.Helmet1, 1, GradeNames.Normal);
            VItem talisman = VItemGenerator.CreateEquipment(ItemNames.Talisman1, 3, GradeNames.Normal);
            VItem greatSword = VItemGenerator.CreateEquipment(ItemNames.TwoHandedSword1, 2, GradeNames.Normal);
            VItem sword = VItemGenerator.CreateEquipment(ItemNames.OneHandedSword1, 4, GradeNames.Normal);
            // Taken into scattered bag slots; the popup's first frame lays them out.
            UIInventoryHandler.TakeApplyItem(helmet, 1);
            UIInventoryHandler.TakeApplyItem(talisman, 4);
            UIInventoryHandler.TakeApplyItem(greatSword, 6);
            UIInventoryHandler.TakeApplyItem(sword, 9);
            Engine.Frame();
            Assert.AreSame(sword, inventory.Bag.BagTileGroup.GetSlot(9).AssignedItemInfo);

            UIScreens.Click(inventory.Bag.BagSorting);

            VItem[] expected = { sword, greatSword, talisman, helmet };
            for (int i = 0; i < expected.Length; i++)
            {
                Assert.AreEqual(i, expected[i].SlotIndex);
                Assert.AreSame(expected[i], profile.Inventory.GetBagSlotItem(ToggleSlotTypes.Equipment, i));
                Assert.AreSame(expected[i], inventory.Bag.BagTileGroup.GetSlot(i).AssignedItemInfo);
            }
            Assert.IsFalse(inventory.Bag.BagTileGroup.GetSlot(9).IsAssigned);
        }
    }
}
