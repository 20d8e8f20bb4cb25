using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P13: a shop slot sells for its price and delivers the item; an item sold to the merchant
    /// pays magic stones and waits in the buy-back row, from where it can be bought back; a
    /// gamble slot spends magic stones on an equipment item of one of the gamble sheet's grades.
    /// Whatever the player cannot pay for is refused.
    /// </summary>
    public class ShopTests : TradeTest
    {
        [Test]
        public void BuySellBuyBackAndGamble_SpendTheirCurrency_RefuseWhatCannotBePaid()
        {
            StartProfile();
            Profile.Currency.Add(CurrencyNames.Gold, 15);
            Profile.Potion.UsePotion1Count();
            int potions = Profile.Potion.Potion1Count;

            // The general shop's potion and key slots, priced from the item sheet.
            UIShopItemGroup shop = new GameObject("Shop").AddComponent<UIShopItemGroup>();
            UIShopItem potionSlot = BuildShopItem(shop);
            UIShopItem keySlot = BuildShopItem(shop);
            shop.AutoGetComponents();
            foreach (ItemNames itemName in new[] { ItemNames.CrackedHealingPotion, ItemNames.RubyKey })
            {
                ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
                int index = itemName == ItemNames.RubyKey ? 1 : 0;
                shop.Setup(VItemGenerator.CreateItem(itemName), index);
                shop.SetPrice(itemData.Currency, itemData.Price, index);
            }

            RightClick(potionSlot);
            Assert.AreEqual(5, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.AreEqual(potions + 1, Profile.Potion.Potion1Count);

            RightClick(keySlot);
            Assert.AreEqual(5, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.AreEqual(0, Profile.Currency.Find(CurrencyNames.RubyKey));

            // Selling a level 1 normal sword pays 30% of its price in magic stones.
            UINPCSellGroup sellGroup = new GameObject("Sell Group").AddComponent<UINPCSellGroup>();
            for (int i = 0; i < 3; i++)
            {
                UISellSlotTile tile = AddChild<UISellSlotTile>(sellGroup, "Tile" + i);
                tile.AssignedItemIcon = AddChild<TSUIAnimationImage>(tile, "Item Icon");
                tile.AssignedItemGrade = AddChild<Image>(tile, "Item Grade Icon");
                tile.AutoGetComponents();
            }
            sellGroup.AutoGetComponents();
            sellGroup.Open();
            Engine.Frame();

            VItem sword = VItemGenerator.CreateEquipment(ItemNames.OneHandedSword1, 1, GradeNames.Normal);
            UIInventoryHandler.TakeItem(sword);
            Assert.IsNotNull(Profile.Inventory.FindItem(sword.SID));
            UIInventoryHandler.SellItem(sword);

            Assert.AreEqual(30, Profile.Currency.Find(CurrencyNames.MagicStone));
            Assert.IsNull(Profile.Inventory.FindItem(sword.SID));
            Assert.AreSame(sword, sellGroup.Tiles[0].AssignedItemInfo);
            Assert.AreSame(sword, Profile.Statistics.FindItemForSale(0));

            RightClick(sellGroup.Tiles[0]);
            Assert.AreEqual(0, Profile.Currency.Find(CurrencyNames.MagicStone));
            Assert.IsNotNull(Profile.Inventory.FindItem(sword.SID));
            Assert.IsFalse(sellGroup.Tiles[0].IsAssigned);
            Assert.IsFalse(Profile.Statistics.ContainsItemForSale(0));

            // The weapon gamble at the highest item level reached costs 20 magic stones.
            UIGambleItem gamble = new GameObject("Gamble Weapons").AddComponent<UIGambleItem>();
            gamble.Type = EquipmentSlotTypes.Weapons;
            gamble.PriceText = AddChild<UILocalizedText>(gamble, "Price Text");
            gamble.Setup(Profile.GetItemLevelByMaxDifficulty());
            int bagCount = Profile.Inventory.GetItems().Count;

            RightClick(gamble);
            Assert.AreEqual(bagCount, Profile.Inventory.GetItems().Count);

            Profile.Currency.Add(CurrencyNames.MagicStone, 20);
            RightClick(gamble);
            Assert.AreEqual(0, Profile.Currency.Find(CurrencyNames.MagicStone));
            Assert.AreEqual(bagCount + 1, Profile.Inventory.GetItems().Count);
            VItem won = Profile.Inventory.GetItems()[Profile.Inventory.GetItems().Count - 1];
            Assert.IsTrue(JsonDataManager.FindItemDataClone(won.Name).ContainsEquipmentSlot(EquipmentSlotTypes.Weapons));
            Assert.AreEqual(1, won.Level);
            CollectionAssert.Contains(new[] { GradeNames.Normal, GradeNames.Magic, GradeNames.Rare }, won.Grade);
        }

        private static UIShopItem BuildShopItem(UIShopItemGroup shop)
        {
            UIShopItem item = AddChild<UIShopItem>(shop, "Shop Item" + shop.transform.childCount);
            AddChild<Image>(item, "Item Image");
            AddChild<Image>(item, "Grade Image");
            AddChild<UILocalizedText>(item, "Name Layout/Name Text");
            AddChild<UILocalizedText>(item, "Name Layout/Category Text");
            AddChild<UILocalizedText>(item, "Price Text");
            AddChild<Image>(item, "Price Text/Currency Image");
            AddChild<Image>(item, "SellOut Image");
            item.AutoGetComponents();
            return item;
        }
    }
}
