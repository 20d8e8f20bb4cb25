using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using UnityEngine;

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

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
