using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P12: an item goes from the bag into the storage tab and back, and the storage extension
    /// popup unlocks the next tab for 500 magic stones, refusing while the player has less.
    /// </summary>
    public class StorageTests : GameTest
    {
        private VProfile _profile;

        [SetUp]
        public void StartPlaying()
        {
            _profile = GameScene.StartGame(CharacterNames.MagicSwordman);
            ItemsScene.BuildHUD();
            Engine.Frames(2);
        }

        [Test]
        public void ItemMovesIntoStorageTabAndBack()
        {
            VItem sword = VItemGenerator.CreateEquipment(ItemNames.OneHandedSword2, 1, GradeNames.Normal);
            UIInventoryHandler.TakeItem(sword);

            // Dropped on the first tile of the open tab (Storage1 while no storage popup is open).
            _profile.Storage.Add(sword, 0);
            Assert.IsNull(_profile.Inventory.FindItem(sword.SID));
            Assert.AreEqual(new[] { sword }, _profile.Storage.GetItem(ToggleSlotTypes.Storage1));
            Assert.AreEqual(ItemAssingedSlots.StorageSlot, sword.AssingedSlot);

            // A right click on the storage tile takes it back into the bag.
            _profile.Storage.MoveToInventory(sword);
            Assert.IsFalse(_profile.Storage.Contains(sword));
            Assert.AreEqual(sword, _profile.Inventory.FindItem(sword.SID));
            Assert.AreEqual(ToggleSlotTypes.Equipment, sword.ToggleSlotType);
        }

        [Test]
        public void ExtensionUnlocksNextTabFor500MagicStones()
        {
            UIStorageTabGroupController tabs = BuildStorageTabs();
            _profile.Currency.Add(CurrencyNames.MagicStone, 499);
            UIStorageExtensionsConfirmPopup popup = OpenExtensionPopup();
            UIScreens.Click(popup.Button);
            Assert.IsFalse(_profile.Storage.CheckUnlocked(ToggleSlotTypes.Storage2));
            Assert.AreEqual(499, _profile.Currency.Find(CurrencyNames.MagicStone));

            _profile.Currency.Add(CurrencyNames.MagicStone, 1);
            popup = OpenExtensionPopup();
            UIScreens.Click(popup.Button);
            Assert.IsTrue(_profile.Storage.CheckUnlocked(ToggleSlotTypes.Storage2));
            Assert.IsFalse(_profile.Storage.CheckUnlocked(ToggleSlotTypes.Storage3));
            Assert.AreEqual(0, _profile.Currency.Find(CurrencyNames.MagicStone));
            // The open storage's tabs follow: the bought tab switches, the next one still sells.
            Assert.IsFalse(tabs.Tabs[0].LockClick);
            Assert.IsFalse(tabs.Tabs[1].LockClick);
            Assert.IsTrue(tabs.Tabs[2].LockClick);
        }

        /// <summary>
        /// The storage popup's tab row: a tab per storage page under its group controller.
        /// </summary>
        private static UIStorageTabGroupController BuildStorageTabs()
        {
            GameObject root = new GameObject("Tab Group");
            root.SetActive(false);
            UIStorageTabGroupController group = root.AddComponent<UIStorageTabGroupController>();
            ToggleSlotTypes[] types = { ToggleSlotTypes.Storage1, ToggleSlotTypes.Storage2, ToggleSlotTypes.Storage3 };
            foreach (ToggleSlotTypes type in types)
            {
                GameScene.Child(root, type.ToString()).AddComponent<UIStorageTab>().Type = type;
            }
            group.Tabs = root.GetComponentsInChildren<UIStorageTab>(true);
            root.SetActive(true);
            Engine.Frames(1);
            return group;
        }

        /// <summary>
        /// The popup prefab (price text and confirm button), spawned and opened as the popup
        /// manager's first window, as a click on a locked storage tab does.
        /// </summary>
        private static UIStorageExtensionsConfirmPopup OpenExtensionPopup()
        {
            GameObject root = new GameObject("UIStorageExtensionsConfirmPopup");
            root.SetActive(false);
            UIStorageExtensionsConfirmPopup popup = root.AddComponent<UIStorageExtensionsConfirmPopup>();
            popup.Name = UIPopupNames.StorageExtensionsConfirm;
            GameObject rect = GameScene.Child(root, "Rect");
            GameObject priceText = GameScene.Child(rect, "Price Text");
            priceText.AddComponent<TMPro.TextMeshProUGUI>();
            popup.CurrencyPriceText = priceText.AddComponent<UILocalizedText>();
            popup.CurrencyPriceText.AutoGetComponents();
            GameObject button = GameScene.Child(rect, "Confirm Button");
            button.AddComponent<UISelectable>();
            button.AddComponent<UIClickable>();
            popup.Button = button.AddComponent<TSUIPointerEventButton>();

            popup = Lean.Pool.LeanPool.Spawn(root, Vector3.zero, Quaternion.identity).GetComponent<UIStorageExtensionsConfirmPopup>();
            UIManager.Instance.PopupManager.WindowFirstPopup = popup;
            popup.Open();
            return popup;
        }
    }
}
