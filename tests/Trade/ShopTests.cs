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
    /// P13: the shops stock their slots on open; a slot sells for its price; an item sold pays magic
    /// stones and can be bought back; a gamble gives equipment of a gamble grade; what the player
    /// cannot pay for is refused.
    /// </summary>
    public class ShopTests : TradeTest
    {
        [Test]
        public void ShopsStockTheirSlotsOnOpen_BuySellBuyBackAndGamble_RefuseWhatCannotBePaid()
        {
            StartProfile();
            Profile.Currency.Add(CurrencyNames.Gold, 15);
            Profile.Potion.UsePotion1Count();
            int potions = Profile.Potion.Potion1Count;

            // The general shop stocks three equipment slots, the equipped potion and a ruby key.
            UIGeneralShopPopup general = OpenShop<UIGeneralShopPopup>(UIPopupNames.GeneralShop, 5);
            UIShopItem[] slots = general.ShopGroup.ShopItems;
            for (int i = 0; i < 3; i++)
            {
                Assert.AreEqual(ItemTypes.Equipment, JsonDataManager.FindItemDataClone(slots[i].ItemInfo.Name).Type);
            }
            Assert.AreEqual(ItemNames.CrackedHealingPotion, slots[3].ItemInfo.Name);
            Assert.AreEqual(ItemNames.RubyKey, slots[4].ItemInfo.Name);

            RightClick(slots[3]);
            Assert.AreEqual(5, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.AreEqual(potions + 1, Profile.Potion.Potion1Count);

            RightClick(slots[4]);
            Assert.AreEqual(5, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.AreEqual(0, Profile.Currency.Find(CurrencyNames.RubyKey));

            // Selling a level 1 normal sword pays 30% of its price in magic stones.
            UINPCSellGroup sellGroup = general.SellGroup;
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

            // The equipment and accessory shops stock every slot from their own slot filters.
            foreach (UIShopItem slot in OpenShop<UIEquipmentShopPopup>(UIPopupNames.EquipmentShop, 3).ShopGroup.ShopItems)
            {
                Assert.IsFalse(JsonDataManager.FindItemDataClone(slot.ItemInfo.Name).ContainsEquipmentSlot(EquipmentSlotTypes.Ring1));
            }
            foreach (UIShopItem slot in OpenShop<UIAccessoryShopPopup>(UIPopupNames.AccessoryShop, 3).ShopGroup.ShopItems)
            {
                Assert.IsTrue(JsonDataManager.FindItemDataClone(slot.ItemInfo.Name).ContainsEquipmentSlot(EquipmentSlotTypes.Ring1));
            }
        }

        /// <summary>
        /// The shop popup prefab (its slot group and its sell row of three tiles), spawned and
        /// opened as the popup manager's left window; its Start stocks the slots.
        /// </summary>
        private static T OpenShop<T>(UIPopupNames name, int slots) where T : UINPCPopup
        {
            GameObject root = new GameObject(typeof(T).Name);
            root.SetActive(false);
            T popup = root.AddComponent<T>();
            popup.Name = name;
            UIShopItemGroup shop = AddChild<UIShopItemGroup>(popup, "Shop Group");
            for (int i = 0; i < slots; i++)
            {
                BuildShopItem(shop);
            }
            UINPCSellGroup sellGroup = AddChild<UINPCSellGroup>(popup, "Sell Group");
            for (int i = 0; i < 3; i++)
            {
                UISellSlotTile tile = AddChild<UISellSlotTile>(sellGroup, "Tile" + i);
                tile.AssignedItemIcon = AddChild<TSUIAnimationImage>(tile, "Item Icon");
                tile.AssignedItemGrade = AddChild<Image>(tile, "Item Grade Icon");
            }
            root.SetActive(true);
            foreach (XBehaviour part in root.GetComponentsInChildren<XBehaviour>())
            {
                part.AutoGetComponents();
            }

            UIManager.Instance.PopupManager.LeftPopup = popup;
            popup.Open();
            Engine.Frame();
            return popup;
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
