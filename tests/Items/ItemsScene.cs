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
    /// What a playing scene and its prefabs hold for the skill and item jobs: the UI root, the
    /// player with its systems, the skill tree, drops, the treasure box and the inventory popup.
    /// </summary>
    internal static class ItemsScene
    {
        /// <summary> The scene's GameManager for the profile the save has selected. </summary>
        public static VProfile ContinueGame()
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            return GameApp.GetSelectedProfile();
        }

        /// <summary> The UI root: canvases, the popup and details managers and the HUD's skill row. </summary>
        public static UIManager BuildHUD()
        {
            CanvasOrderNames[] canvases = { CanvasOrderNames.HUD, CanvasOrderNames.Popup, CanvasOrderNames.Details, CanvasOrderNames.IngameWorldSpace, CanvasOrderNames.Notice };
            return GameScene.BuildUI(canvases, details: true, skillRow: true);
        }

        /// <summary>
        /// The player prefab's parts that skills, equipment and pickups reach: its systems, the skill
        /// input and interaction (short cooldown) on the root, the detector on "Interact Detector".
        /// </summary>
        public static PlayerCharacter BuildPlayer(CharacterNames characterName)
        {
            PlayerCharacter player = GameScene.BuildPlayerSystems(characterName, Vector3.zero, Vector2.zero);
            GameObject root = player.gameObject;
            root.AddComponent<CharacterHandleSkill>();
            CharacterInteraction interaction = root.AddComponent<CharacterInteraction>();
            interaction.ActivationCooldownDuration = 0.2f;

            GameObject detectorObject = GameScene.Child(root, "Interact Detector");
            BoxCollider2D detectorCollider = detectorObject.AddComponent<BoxCollider2D>();
            detectorCollider.size = new Vector2(2f, 2f);
            detectorCollider.isTrigger = true;
            TSInteractDetector detector = detectorObject.AddComponent<TSInteractDetector>();
            detector.AutoGetComponents();
            detector.AutoSetting();
            interaction.InteractDetector = detector;
            return GameScene.Wake(player);
        }

        /// <summary>
        /// The skill popup with its point and gold texts, and a tree slot holding its element
        /// (the element prefab's images left out) for each skill, set up as
        /// UISkillTreeSlotController spawns the elements for the open popup; started.
        /// </summary>
        public static UISkillTreeElement[] BuildSkillTree(params SkillNames[] skillNames)
        {
            GameObject root = new GameObject("UICharacterSkillPopup");
            GameObject rect = GameScene.Child(root, "Rect");
            GameObject points = GameScene.Child(rect, "Skill Point");
            GameScene.Child(points, "Skill Point Text").AddComponent<TMPro.TextMeshProUGUI>();
            GameScene.Child(points, "Awarded Point Text").AddComponent<TMPro.TextMeshProUGUI>();
            GameScene.Child(GameScene.Child(rect, "#RightDown"), "Gold Text").AddComponent<TMPro.TextMeshProUGUI>();
            UICharacterSkillPopup popup = root.AddComponent<UICharacterSkillPopup>();
            popup.AutoGetComponents();

            UISkillTreeElement[] elements = new UISkillTreeElement[skillNames.Length];
            for (int i = 0; i < skillNames.Length; i++)
            {
                SkillData skillData = JsonDataManager.FindSkillDataClone(skillNames[i]);
                UISkillTreeSlot slot = GameScene.Child(rect, "Skill Slot " + i).AddComponent<UISkillTreeSlot>();
                elements[i] = GameScene.Child(slot.gameObject, "UISkillTreeElement").AddComponent<UISkillTreeElement>();
                elements[i].SkillPopup = popup;
                slot.Setup(skillData);
                elements[i].Setup(skillData, slot);
            }
            Engine.Frame();
            return elements;
        }

        /// <summary>
        /// The drop object prefab of an equipment item, at the path where
        /// ResourcesManager.SpawnDropEquipment finds it (BuildDropPrefab).
        /// </summary>
        public static void BuildDropEquipmentPrefab()
        {
            BuildDropPrefab<DropEquipment>("DropEquipment");
        }

        /// <summary>
        /// A drop object prefab (tag Interaction, the drop layer its AutoSetting gives, a kinematic
        /// body and a trigger collider) named as the ResourcesManager spawn of its kind loads it
        /// ("DropEquipment", "DropCurrency", "DropQuestItem" ...), registered at that path; with
        /// its mover (its flight ends when it stops rising or falling) when the prefab holds one.
        /// </summary>
        public static T BuildDropPrefab<T>(string prefabName, bool mover = false) where T : DropObject
        {
            GameObject prefab = new GameObject(prefabName);
            prefab.SetActive(false);
            prefab.tag = GameTags.Interaction.ToString();
            Rigidbody2D body = prefab.AddComponent<Rigidbody2D>();
            body.bodyType = RigidbodyType2D.Kinematic;
            BoxCollider2D collider = prefab.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(0.5f, 0.5f);
            collider.isTrigger = true;
            if (mover)
            {
                prefab.AddComponent<DropObjectMover>().StopOnVelocityZero = true;
            }
            T dropPrefab = prefab.AddComponent<T>();
            dropPrefab.AutoGetComponents();
            dropPrefab.AutoSetting();
            if (mover)
            {
                dropPrefab.Mover.AutoGetComponents();
            }
            dropPrefab.Rigidbody = body;
            dropPrefab.Collider = collider;
            Engine.RegisterPrefab(PathManager.FindPrefabPath(prefabName), prefab);
            return dropPrefab;
        }

        /// <summary>
        /// A treasure box as the map prefab holds it (layer InteractionObject, tag Interaction): a body, a trigger collider and, on a child, its drop
        /// spawner with the TreasureBox table; initialized as the stage initializes its map objects.
        /// </summary>
        public static TreasureBox BuildTreasureBox(Vector3 position)
        {
            GameObject root = new GameObject("TreasureBox");
            root.transform.position = position;
            root.layer = TSLayers.InteractionObject;
            root.tag = GameTags.Interaction.ToString();
            Rigidbody2D body = root.AddComponent<Rigidbody2D>();
            BoxCollider2D collider = root.AddComponent<BoxCollider2D>();
            collider.isTrigger = true;
            GameScene.Child(root, "DropObjectSpawner").AddComponent<TSDropObjectSpawner>().Name = DropSpawnerNames.TreasureBox;
            TreasureBox box = root.AddComponent<TreasureBox>();
            box.AutoGetComponents();
            box.Rigidbody = body;
            box.Collider = collider;
            box.Initialization();
            return box;
        }

        /// <summary>
        /// A map object's prefab (inactive, layer InteractionObject, tag Interaction) at the path
        /// where ResourcesManager spawns it by its name: a body and a trigger collider, its sprite
        /// with three item points on "Renderer" and, on a child, its drop spawner with the given
        /// table; the caller sets what else the prefab holds.
        /// </summary>
        public static T BuildMapObjectPrefab<T>(string name, DropSpawnerNames table) where T : MapObject
        {
            GameObject root = new GameObject(name);
            root.SetActive(false);
            root.layer = TSLayers.InteractionObject;
            root.tag = GameTags.Interaction.ToString();
            Rigidbody2D body = root.AddComponent<Rigidbody2D>();
            BoxCollider2D collider = root.AddComponent<BoxCollider2D>();
            collider.isTrigger = true;
            GameObject renderer = GameScene.Child(root, "Renderer");
            SpriteRenderer sprite = renderer.AddComponent<SpriteRenderer>();
            for (int i = 0; i < 3; i++)
            {
                GameScene.Child(renderer, "Item Point " + i).transform.localPosition = new Vector3(i - 1f, 1.5f, 0f);
            }
            GameScene.Child(root, "DropObjectSpawner").AddComponent<TSDropObjectSpawner>().Name = table;
            T mapObject = root.AddComponent<T>();
            mapObject.AutoGetComponents();
            mapObject.AutoSetting();
            mapObject.Rigidbody = body;
            mapObject.Collider = collider;
            mapObject.Renderer = sprite;
            Engine.RegisterPrefab(PathManager.FindPrefabPath(name), root);
            return mapObject;
        }

        /// <summary>
        /// The reward box prefab (BuildMapObjectPrefab, the RewardBox table), with its preview
        /// sprite on "Preview Renderer"; it turns advanced by no chance.
        /// </summary>
        public static void BuildRewardBoxPrefab()
        {
            RewardBox box = BuildMapObjectPrefab<RewardBox>("RewardBox", DropSpawnerNames.RewardBox);
            box.PreviewRenderer = GameScene.Child(box.gameObject, "Preview Renderer").AddComponent<SpriteRenderer>();
            box.DropObjectSpawner = box.GetComponentInChildren<TSDropObjectSpawner>(true);
        }

        /// <summary>
        /// The prefab of a reward box's soul gem (inactive, tag Interaction): a trigger collider and
        /// its sprite on "Renderer", at the path where the box spawns it.
        /// </summary>
        public static void BuildRewardSoulGemPrefab()
        {
            GameObject root = new GameObject("RewardSoulGem");
            root.SetActive(false);
            root.tag = GameTags.Interaction.ToString();
            BoxCollider2D collider = root.AddComponent<BoxCollider2D>();
            collider.isTrigger = true;
            SpriteRenderer sprite = GameScene.Child(root, "Renderer").AddComponent<SpriteRenderer>();
            sprite.sharedMaterial = new Material(Shader.Find("Sprites/Default"));
            RewardSoulGem gem = root.AddComponent<RewardSoulGem>();
            gem.Collider = collider;
            gem.Renderer = sprite;
            Engine.RegisterPrefab(PathManager.FindPrefabPath("RewardSoulGem"), root);
        }

        /// <summary>
        /// The inventory popup's parts that the bag and its sort button reach: the bag's tab group, its
        /// bagSlots tiles (icon, grade frame, count text) and sort button, the equipment window's empty
        /// tile group and the item controller; built inactive, then woken with its fields set.
        /// </summary>
        public static UIInventoryPopup BuildInventoryPopup(int bagSlots)
        {
            GameObject root = new GameObject("UIInventoryPopup");
            root.SetActive(false);
            UIInventoryPopup popup = root.AddComponent<UIInventoryPopup>();
            popup.Name = UIPopupNames.Inventory;
            popup.InventoryItems = new List<VItem>();

            GameObject bag = GameScene.Child(root, "#Bag");
            UIInvenTabGroup tabGroup = GameScene.Child(bag, "Tab Group").AddComponent<UIInvenTabGroup>();
            tabGroup.Tabs = new UITab[0];
            GameObject tiles = GameScene.Child(bag, "Bag Tile Group");
            UIInvenBagTileGroup tileGroup = tiles.AddComponent<UIInvenBagTileGroup>();
            GameScene.Child(tiles, "RaycastLine Image").AddComponent<TSUIPointerEvent>();
            for (int i = 0; i < bagSlots; i++)
            {
                GameObject tileObject = GameScene.Child(tiles, "Bag Slot Tile " + i);
                UIBagSlotTile tile = tileObject.AddComponent<UIBagSlotTile>();
                GameScene.Child(tileObject, "Count Text").AddComponent<TMPro.TextMeshProUGUI>();
                tile.AutoGetComponents();
                GameObject icon = GameScene.Child(tileObject, "Item Icon");
                tile.AssignedItemIcon = icon.AddComponent<TSUIAnimationImage>();
                tile.AssignedItemIcon.AnimationImage = GameScene.Child(icon, "Animation Image").AddComponent<Image>();
                tile.AssignedItemGrade = GameScene.Child(tileObject, "Item Grade Icon").AddComponent<Image>();
            }
            tileGroup.AutoGetComponents();
            tileGroup.BagSlotTiles = tiles.GetComponentsInChildren<UIBagSlotTile>(true);
            GameScene.Child(bag, "Sort Button").AddComponent<UIBagSorting>();
            UIInventoryBag inventoryBag = bag.AddComponent<UIInventoryBag>();
            inventoryBag.TabGroup = tabGroup;
            inventoryBag.BagTileGroup = tileGroup;
            inventoryBag.BagSorting = bag.GetComponentInChildren<UIBagSorting>(true);

            GameObject equip = GameScene.Child(root, "#Equip");
            UIInventoryEquip inventoryEquip = equip.AddComponent<UIInventoryEquip>();
            inventoryEquip.UIEquipTileGroup = GameScene.Child(equip, "Equip Tile Group").AddComponent<UIInvenEquipTileGroup>();
            inventoryEquip.UIEquipTileGroup.EquipSlotTiles = new UIEquipSlotTile[0];

            UIInventoryItemController itemController = GameScene.Child(root, "Item Controller").AddComponent<UIInventoryItemController>();
            itemController.InventoryPopup = popup;
            popup.Bag = inventoryBag;
            popup.Equip = inventoryEquip;
            popup.ItemController = itemController;
            root.SetActive(true);
            return popup;
        }
    }
}
