/*
 * Tests the NPC shops on top of TradeTest. The first test opens the general shop, the gamble, the
 * equipment shop and the accessory shop in turn, each through its NPC. In them it buys with right
 * clicks, sells and buys back, gambles, and closes each popup with UICancel before opening the
 * next. The second test repeats the shop and gamble checks at treasure class 11 for both classes.
 * BuildShop, BuildShopItem and BuildGamble assemble inactive popup prefabs with the references
 * each popup reads. Gold and magic stones carry over from step to step, so each amount asserted
 * depends on the steps before it.
 */
using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P13: each shopkeeper opens his shop, which stocks its slots on open; a slot sells for its
    /// price; an item sold pays magic stones and can be bought back; a gamble gives equipment of a
    /// gamble grade; what the player cannot pay for is refused. At the highest treasure class the
    /// shops fill with its equipment for both classes and the gamble takes its price.
    /// </summary>
    public class ShopTests : TradeTest
    {
        [Test]
        public void ShopkeepersOpenTheirShops_BuySellBuyBackAndGamble_RefuseWhatCannotBePaid()
        {
            // With 15 gold, and potions recorded after one use, buying the potion must raise the
            // count by exactly one.
            StartProfile();
            Profile.Currency.Add(CurrencyNames.Gold, 15);
            Profile.Potion.UsePotion1Count();
            int potions = Profile.Potion.Potion1Count;

            // The general shop stocks three equipment slots, the equipped potion and a ruby key.
            UIGeneralShopPopup general = OpenThroughNPC(NPCNames.Duvane, BuildShop<UIGeneralShopPopup>(UIPopupNames.GeneralShop, 5));
            // The bubble holds the NPC's name, his title and his line, in that order.
            CollectionAssert.AreEqual(new[] { "Duvane", "Merchant", "Potions, keys and gear. Take a look." }, BubbleTexts(general));
            UIShopItem[] slots = general.ShopGroup.ShopItems;
            for (int i = 0; i < 3; i++)
            {
                // Only the first three slots are equipment; slots 3 and 4 hold the potion and the
                // key.
                Assert.AreEqual(ItemTypes.Equipment, JsonDataManager.FindItemDataClone(slots[i].ItemInfo.Name).Type);
            }
            Assert.AreEqual(ItemNames.CrackedHealingPotion, slots[3].ItemInfo.Name);
            Assert.AreEqual(ItemNames.RubyKey, slots[4].ItemInfo.Name);

            // A right click buys. The potion takes 15 gold down to 5.
            RightClick(slots[3]);
            Assert.AreEqual(5, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.AreEqual(potions + 1, Profile.Potion.Potion1Count);

            // With 5 gold left, the ruby key is not bought: gold stays at 5 and no key is added.
            RightClick(slots[4]);
            Assert.AreEqual(5, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.AreEqual(0, Profile.Currency.Find(CurrencyNames.RubyKey));

            // Selling a level 1 normal sword pays 30% of its price in magic stones.
            UINPCSellGroup sellGroup = general.SellGroup;
            // Selling pays 30 magic stones, so by the 30% rule this sword's price is 100. The sold
            // item leaves the inventory and sits in sell tile 0 and in statistics slot 0.
            VItem sword = VItemGenerator.CreateEquipment(ItemNames.OneHandedSword1, 1, GradeNames.Normal);
            UIInventoryHandler.TakeItem(sword);
            Assert.IsNotNull(Profile.Inventory.FindItem(sword.SID));
            UIInventoryHandler.SellItem(sword);

            Assert.AreEqual(30, Profile.Currency.Find(CurrencyNames.MagicStone));
            Assert.IsNull(Profile.Inventory.FindItem(sword.SID));
            Assert.AreSame(sword, sellGroup.Tiles[0].AssignedItemInfo);
            Assert.AreSame(sword, Profile.Statistics.FindItemForSale(0));

            // Buying back costs the same 30 stones, bringing them to 0. It returns the sword and
            // clears both the tile and the statistics slot.
            RightClick(sellGroup.Tiles[0]);
            Assert.AreEqual(0, Profile.Currency.Find(CurrencyNames.MagicStone));
            Assert.IsNotNull(Profile.Inventory.FindItem(sword.SID));
            Assert.IsFalse(sellGroup.Tiles[0].IsAssigned);
            Assert.IsFalse(Profile.Statistics.ContainsItemForSale(0));

            // The weapon gamble at the highest item level reached costs 20 magic stones.
            CloseLeftPopup();
            // The gamble NPC's title, the second bubble text, is checked. bagCount is taken before
            // any gamble.
            UIGamblePopup gamblePopup = OpenThroughNPC(NPCNames.Geoffrey, BuildGamble());
            Assert.AreEqual("Thug", BubbleTexts(gamblePopup)[1]);
            UIGambleItem gamble = gamblePopup.GambleItems.GambleItems[0];
            int bagCount = Profile.Inventory.GetItems().Count;

            // With no magic stones, the gamble leaves the bag unchanged.
            RightClick(gamble);
            Assert.AreEqual(bagCount, Profile.Inventory.GetItems().Count);

            // Exactly 20 stones are added, so a gamble that takes its price leaves 0. The prize is
            // the last item in the bag: a weapon of level 1 and grade Normal, Magic or Rare.
            Profile.Currency.Add(CurrencyNames.MagicStone, 20);
            RightClick(gamble);
            Assert.AreEqual(0, Profile.Currency.Find(CurrencyNames.MagicStone));
            Assert.AreEqual(bagCount + 1, Profile.Inventory.GetItems().Count);
            VItem won = Profile.Inventory.GetItems()[Profile.Inventory.GetItems().Count - 1];
            Assert.IsTrue(JsonDataManager.FindItemDataClone(won.Name).ContainsEquipmentSlot(EquipmentSlotTypes.Weapons));
            Assert.AreEqual(1, won.Level);
            CollectionAssert.Contains(new[] { GradeNames.Normal, GradeNames.Magic, GradeNames.Rare }, won.Grade);

            // The equipment and accessory shops stock every slot from their own slot filters.
            CloseLeftPopup();
            // No equipment-shop slot may fit Ring1, while every accessory-shop slot must.
            UIEquipmentShopPopup equipmentShop = OpenThroughNPC(NPCNames.Morgan, BuildShop<UIEquipmentShopPopup>(UIPopupNames.EquipmentShop, 3));
            Assert.AreEqual("Morgan", BubbleTexts(equipmentShop)[0]);
            foreach (UIShopItem slot in equipmentShop.ShopGroup.ShopItems)
            {
                Assert.IsFalse(JsonDataManager.FindItemDataClone(slot.ItemInfo.Name).ContainsEquipmentSlot(EquipmentSlotTypes.Ring1));
            }
            CloseLeftPopup();
            UIAccessoryShopPopup accessoryShop = OpenThroughNPC(NPCNames.Vargas, BuildShop<UIAccessoryShopPopup>(UIPopupNames.AccessoryShop, 3));
            Assert.AreEqual("Vargas", BubbleTexts(accessoryShop)[0]);
            foreach (UIShopItem slot in accessoryShop.ShopGroup.ShopItems)
            {
                Assert.IsTrue(JsonDataManager.FindItemDataClone(slot.ItemInfo.Name).ContainsEquipmentSlot(EquipmentSlotTypes.Ring1));
            }
        }

        /// <summary>
        /// Area 8 on the hardest difficulty is treasure class 11: the shops roll item levels 9 to
        /// 11, of which 9 and 10 hold equipment.
        /// </summary>
        [TestCase(CharacterNames.MagicSwordman)]
        [TestCase(CharacterNames.Berserker)]
        public void ShopsStockEquipmentOfLevels9And10AtTreasureClass11(CharacterNames characterName)
        {
            // Unlocking and selecting the hardest difficulty, then reaching Darkness Graveyard,
            // makes the item level 11.
            StartProfile(characterName);
            Profile.UnlockMaxDifficulty(DifficultyLevels.HorriblePain);
            Profile.TrySetDifficulty(DifficultyLevels.HorriblePain);
            Profile.Stage.SetMaxReachedTreasureClass(AreaNames.DarknessGraveyard);
            Assert.AreEqual(11, Profile.GetItemLevelByMaxDifficulty());

            // Only the first three general-shop slots are checked; the potion and key slots are
            // not equipment.
            UIShopItem[] stocked = OpenThroughNPC(NPCNames.Duvane, BuildShop<UIGeneralShopPopup>(UIPopupNames.GeneralShop, 5)).ShopGroup.ShopItems;
            AssertLevels9And10(stocked, 3);
            CloseLeftPopup();
            AssertLevels9And10(OpenThroughNPC(NPCNames.Morgan, BuildShop<UIEquipmentShopPopup>(UIPopupNames.EquipmentShop, 3)).ShopGroup.ShopItems, 3);
            CloseLeftPopup();
            AssertLevels9And10(OpenThroughNPC(NPCNames.Vargas, BuildShop<UIAccessoryShopPopup>(UIPopupNames.AccessoryShop, 3)).ShopGroup.ShopItems, 3);

            // The gamble charges the level-11 row's 220 stones for a weapon of level 9 or 10.
            CloseLeftPopup();
            // 1000 stones are added, the gamble takes 220 leaving 780, and the weapon won is level
            // 9 or 10.
            UIGambleItem gamble = OpenThroughNPC(NPCNames.Geoffrey, BuildGamble()).GambleItems.GambleItems[0];
            Profile.Currency.Add(CurrencyNames.MagicStone, 1000);
            RightClick(gamble);
            Assert.AreEqual(1000 - 220, Profile.Currency.Find(CurrencyNames.MagicStone));
            CollectionAssert.Contains(new[] { 9, 10 }, Profile.Inventory.GetItems()[Profile.Inventory.GetItems().Count - 1].Level);
        }

        /// <summary>
        /// For the first equipmentSlots slots, the item data's level must be 9 or 10, and the
        /// stocked item's level must match it.
        /// </summary>
        private static void AssertLevels9And10(UIShopItem[] slots, int equipmentSlots)
        {
            for (int i = 0; i < equipmentSlots; i++)
            {
                ItemData data = JsonDataManager.FindItemDataClone(slots[i].ItemInfo.Name);
                CollectionAssert.Contains(new[] { 9, 10 }, data.Level);
                Assert.AreEqual(data.Level, slots[i].ItemInfo.Level);
            }
        }

        /// <summary>
        /// Presses UICancel and waits half a second before the next popup is opened.
        /// </summary>
        private static void CloseLeftPopup()
        {
            ReInput.players.GetPlayer(0).PressButton("UICancel");
            Engine.RunFor(0.5f);
        }

        /// <summary>
        /// The shop popup prefab, inactive: its slot group and its sell row of three tiles, with
        /// the references that the prefab holds.
        /// </summary>
        private static T BuildShop<T>(UIPopupNames name, int slots) where T : UINPCPopup
        {
            // The general shop is built with five slots and the others with three. The sell row is
            // always three tiles, each pointing back to its group.
            T popup = BuildPopupPrefab<T>(name);
            UIShopItemGroup shop = AddChild<UIShopItemGroup>(popup, "Shop Group");
            shop.ShopItems = new UIShopItem[slots];
            for (int i = 0; i < slots; i++)
            {
                shop.ShopItems[i] = BuildShopItem(shop);
            }
            UINPCSellGroup sellGroup = AddChild<UINPCSellGroup>(popup, "Sell Group");
            sellGroup.Tiles = new UISellSlotTile[3];
            for (int i = 0; i < 3; i++)
            {
                UISellSlotTile tile = AddChild<UISellSlotTile>(sellGroup, "Tile" + i);
                tile.AssignedItemIcon = AddChild<TSUIAnimationImage>(tile, "Item Icon");
                tile.AssignedItemGrade = AddChild<Image>(tile, "Item Grade Icon");
                tile.Group = sellGroup;
                sellGroup.Tiles[i] = tile;
            }

            // Each popup type has its own ShopGroup and SellGroup fields, so they are set by type.
            // Any other T gets neither.
            switch (popup)
            {
                case UIGeneralShopPopup general:
                    general.ShopGroup = shop;
                    general.SellGroup = sellGroup;
                    break;
                case UIEquipmentShopPopup equipment:
                    equipment.ShopGroup = shop;
                    equipment.SellGroup = sellGroup;
                    break;
                case UIAccessoryShopPopup accessory:
                    accessory.ShopGroup = shop;
                    accessory.SellGroup = sellGroup;
                    break;
            }
            return popup;
        }

        private static UIShopItem BuildShopItem(UIShopItemGroup shop)
        {
            // The name uses the child count before the item is added, giving Shop Item0, Shop
            // Item1 and so on.
            UIShopItem item = AddChild<UIShopItem>(shop, "Shop Item" + shop.transform.childCount);
            AddChild<Image>(item, "Item Image");
            AddChild<Image>(item, "Grade Image");
            AddChild<UILocalizedText>(item, "Name Layout/Name Text");
            AddChild<UILocalizedText>(item, "Name Layout/Category Text");
            AddChild<UILocalizedText>(item, "Price Text");
            AddChild<Image>(item, "Price Text/Currency Image");
            AddChild<Image>(item, "SellOut Image");
            // AutoGetComponents runs after all children exist, so it can find them.
            item.AutoGetComponents();
            return item;
        }

        /// <summary> The gamble popup prefab, inactive, with its one weapon gamble. </summary>
        private static UIGamblePopup BuildGamble()
        {
            // One gamble item of type Weapons; the tests use index 0.
            UIGamblePopup popup = BuildPopupPrefab<UIGamblePopup>(UIPopupNames.Gamble);
            popup.GambleItems = AddChild<UIGambleItemGroup>(popup, "Gamble Items");
            UIGambleItem gamble = AddChild<UIGambleItem>(popup.GambleItems, "Gamble Weapons");
            gamble.Type = EquipmentSlotTypes.Weapons;
            gamble.PriceText = AddChild<UILocalizedText>(gamble, "Price Text");
            popup.GambleItems.GambleItems = new[] { gamble };
            return popup;
        }
    }
}
