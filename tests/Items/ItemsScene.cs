using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.Tests
{
    /// <summary>
    /// Builds what a playing scene and the player prefab hold for the skill and item jobs: the
    /// GameManager, a new profile playing a class, the UI root with the popup manager and the
    /// HUD's skill row, and the player character with its systems, initialized as the spawner does.
    /// </summary>
    internal static class ItemsScene
    {
        /// <summary> The scene's GameManager and a new profile in slot 0 playing characterName. </summary>
        public static VProfile StartGame(CharacterNames characterName)
        {
            ContinueGame();

            GameApp.Instance.data.CreateProfile(0);
            GameApp.Instance.data.SelectProfile(0);
            VProfile profile = GameApp.GetSelectedProfile();
            profile.AddAndSelectCharacter(characterName);
            return profile;
        }

        /// <summary> The scene's GameManager for the profile the save has selected. </summary>
        public static VProfile ContinueGame()
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            return GameApp.GetSelectedProfile();
        }

        /// <summary> The UI root: canvases, the popup and details managers and the HUD's skill row. </summary>
        public static UIManager BuildHUD()
        {
            GameObject root = new GameObject("UIManager");
            root.SetActive(false);
            UIManager uiManager = root.AddComponent<UIManager>();
            foreach (CanvasOrderNames orderName in new[] { CanvasOrderNames.HUD, CanvasOrderNames.Popup, CanvasOrderNames.Details, CanvasOrderNames.IngameWorldSpace })
            {
                CanvasOrder canvas = Child(root, orderName + " Canvas").AddComponent<CanvasOrder>();
                canvas.gameObject.AddComponent<Canvas>();
                canvas.OrderName = orderName;
                canvas.AutoGetComponents();
            }
            uiManager.CanvasManager = root.AddComponent<UICanvasManager>();
            uiManager.DetailsManager = Child(root, "Details Manager").AddComponent<UIDetailsManager>();
            GameObject popup = Child(root, "Popup Manager");
            popup.AddComponent<CanvasGroup>();
            popup.AddComponent<UIPopupSelectController>();
            uiManager.PopupManager = popup.AddComponent<UIPopupManager>();
            uiManager.PopupManager.AutoGetComponents();

            GameObject hud = Child(root, "HUD Player Character");
            uiManager.HUDPlayerCharacter = hud.AddComponent<HUDPlayerCharacter>();
            HUDSkillCommand skillCommand = Child(hud, "#Skills").AddComponent<HUDSkillCommand>();
            skillCommand.AutoGetComponents();
            uiManager.HUDPlayerCharacter.SkillCommand = skillCommand;

            root.SetActive(true);
            return uiManager;
        }

        /// <summary>
        /// The player prefab's parts that skills, equipment and pickups reach: systems, the skill
        /// input and the interaction on the root (with the prefab's short interaction cooldown),
        /// the interact detector's trigger on "Interact Detector", the vital with its life on
        /// "Vital".
        /// </summary>
        public static PlayerCharacter BuildPlayer(CharacterNames characterName)
        {
            GameObject root = new GameObject("PlayerCharacter");
            root.SetActive(false);

            PlayerCharacter player = root.AddComponent<PlayerCharacter>();
            player.Name = characterName;
            root.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
            root.AddComponent<TSPhysicsController>().AutoGetComponents();
            root.AddComponent<StatSystem>().Owner = player;
            root.AddComponent<BuffSystem>();
            root.AddComponent<SkillSystem>().Owner = player;
            root.AddComponent<AttackSystem>();
            root.AddComponent<CharacterHandleSkill>();
            CharacterInteraction interaction = root.AddComponent<CharacterInteraction>();
            interaction.ActivationCooldownDuration = 0.2f;

            GameObject detectorObject = Child(root, "Interact Detector");
            BoxCollider2D detectorCollider = detectorObject.AddComponent<BoxCollider2D>();
            detectorCollider.size = new Vector2(2f, 2f);
            detectorCollider.isTrigger = true;
            TSInteractDetector detector = detectorObject.AddComponent<TSInteractDetector>();
            detector.AutoGetComponents();
            detector.AutoSetting();
            interaction.InteractDetector = detector;

            GameObject vital = Child(root, "Vital");
            vital.AddComponent<BoxCollider2D>().size = new Vector2(1f, 2f);
            vital.AddComponent<Life>();
            vital.AddComponent<PlayerVital>();

            player.AutoGetComponents();
            root.SetActive(true);
            player.Initialization();
            return player;
        }

        /// <summary>
        /// The drop object prefab of an equipment item (layer DropObject, tag Interaction, a body
        /// and a collider), spawned through the pool and set up with the item as
        /// ResourcesManager.SpawnDropEquipment does.
        /// </summary>
        public static DropEquipment SpawnDropEquipment(VItem item, Vector3 position)
        {
            GameObject prefab = new GameObject("DropEquipment");
            prefab.SetActive(false);
            prefab.tag = GameTags.Interaction.ToString();
            prefab.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            BoxCollider2D collider = prefab.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(0.5f, 0.5f);
            collider.isTrigger = true;
            DropEquipment dropPrefab = prefab.AddComponent<DropEquipment>();
            dropPrefab.AutoGetComponents();
            dropPrefab.AutoSetting();
            dropPrefab.Collider = collider;

            DropEquipment drop = Lean.Pool.LeanPool.Spawn(prefab, position, Quaternion.identity).GetComponent<DropEquipment>();
            drop.Setup(item);
            return drop;
        }

        /// <summary>
        /// The inventory popup's parts that the bag and its sort button reach, as the prefab holds
        /// them: the bag with its tab group, its tile group of bagSlots tiles (each with its
        /// icon, grade frame and count text) and the sort button; the equipment window's (empty)
        /// tile group and the item controller. Built inactive and woken with its fields set (the
        /// editor's lookups see the inactive prefab's children too).
        /// </summary>
        public static UIInventoryPopup BuildInventoryPopup(int bagSlots)
        {
            GameObject root = new GameObject("UIInventoryPopup");
            root.SetActive(false);
            UIInventoryPopup popup = root.AddComponent<UIInventoryPopup>();
            popup.Name = UIPopupNames.Inventory;
            popup.InventoryItems = new List<VItem>();

            GameObject bag = Child(root, "#Bag");
            UIInvenTabGroup tabGroup = Child(bag, "Tab Group").AddComponent<UIInvenTabGroup>();
            tabGroup.Tabs = new UITab[0];
            GameObject tiles = Child(bag, "Bag Tile Group");
            UIInvenBagTileGroup tileGroup = tiles.AddComponent<UIInvenBagTileGroup>();
            Child(tiles, "RaycastLine Image").AddComponent<TSUIPointerEvent>();
            for (int i = 0; i < bagSlots; i++)
            {
                GameObject tileObject = Child(tiles, "Bag Slot Tile " + i);
                UIBagSlotTile tile = tileObject.AddComponent<UIBagSlotTile>();
                Child(tileObject, "Count Text").AddComponent<TMPro.TextMeshProUGUI>();
                tile.AutoGetComponents();
                GameObject icon = Child(tileObject, "Item Icon");
                tile.AssignedItemIcon = icon.AddComponent<TSUIAnimationImage>();
                tile.AssignedItemIcon.AnimationImage = Child(icon, "Animation Image").AddComponent<Image>();
                tile.AssignedItemGrade = Child(tileObject, "Item Grade Icon").AddComponent<Image>();
            }
            tileGroup.AutoGetComponents();
            tileGroup.BagSlotTiles = tiles.GetComponentsInChildren<UIBagSlotTile>(true);
            Child(bag, "Sort Button").AddComponent<UIBagSorting>();
            UIInventoryBag inventoryBag = bag.AddComponent<UIInventoryBag>();
            inventoryBag.TabGroup = tabGroup;
            inventoryBag.BagTileGroup = tileGroup;
            inventoryBag.BagSorting = bag.GetComponentInChildren<UIBagSorting>(true);

            GameObject equip = Child(root, "#Equip");
            UIInventoryEquip inventoryEquip = equip.AddComponent<UIInventoryEquip>();
            inventoryEquip.UIEquipTileGroup = Child(equip, "Equip Tile Group").AddComponent<UIInvenEquipTileGroup>();
            inventoryEquip.UIEquipTileGroup.EquipSlotTiles = new UIEquipSlotTile[0];

            UIInventoryItemController itemController = Child(root, "Item Controller").AddComponent<UIInventoryItemController>();
            itemController.InventoryPopup = popup;
            popup.Bag = inventoryBag;
            popup.Equip = inventoryEquip;
            popup.ItemController = itemController;
            root.SetActive(true);
            return popup;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
