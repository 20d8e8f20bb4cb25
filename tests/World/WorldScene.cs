using Cinemachine;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// What a playing scene and its prefabs hold for the world jobs: the UI root with its notice
    /// canvas and cinematic bars, the camera rig, the player and the stage prefabs' objects.
    /// </summary>
    internal static class WorldScene
    {
        /// <summary>
        /// The UI root: the canvas manager with the HUD, Ingame, Popup and Notice canvases (the
        /// notice one with its quest and soliloquy rects), the popup manager, the gauge manager
        /// and the cinematic bars.
        /// </summary>
        public static UIManager BuildUI()
        {
            CanvasOrderNames[] canvases = { CanvasOrderNames.HUD, CanvasOrderNames.Ingame, CanvasOrderNames.Popup, CanvasOrderNames.Notice };
            UIManager uiManager = GameScene.BuildUI(canvases, gauges: true);
            NoticeCanvasOrder notice = (NoticeCanvasOrder)uiManager.GetCanvas(CanvasOrderNames.Notice);
            notice.QuestRect = GameScene.Child(notice.gameObject, "#Quest").AddComponent<RectTransform>();
            notice.SoliloquyRect = GameScene.Child(notice.gameObject, "#Soliloquy").AddComponent<RectTransform>();

            UICinematicBar cinematicBar = GameScene.Child(uiManager.gameObject, "UICinematicBar").AddComponent<UICinematicBar>();
            GameScene.Child(cinematicBar.gameObject, "Top Bar").AddComponent<RectTransform>();
            GameScene.Child(cinematicBar.gameObject, "Bottom Bar").AddComponent<RectTransform>();
            cinematicBar.AutoGetComponents();
            uiManager.AutoGetComponents();
            return uiManager;
        }

        /// <summary>
        /// The scene's camera rig: the manager with its controller and zoom, the main camera with
        /// the Cinemachine brain, and the player and event virtual cameras (each confined, framed
        /// by a transposer); the player camera feels impulses.
        /// </summary>
        public static CameraManager BuildCameraRig()
        {
            GameObject root = new GameObject("CameraManager");
            root.SetActive(false);
            CameraManager manager = root.AddComponent<CameraManager>();
            CameraController controller = root.AddComponent<CameraController>();
            root.AddComponent<CameraZoom>();

            GameObject mainCamera = GameScene.Child(root, "MainCamera");
            mainCamera.AddComponent<Camera>().orthographic = true;
            mainCamera.AddComponent<CinemachineBrain>();

            GameObject cinemachine = GameScene.Child(root, "#Cinemachine");
            TSVirtualCamera playerCamera = VirtualCamera(cinemachine, "Cinemachine Virtual PlayerCharacter Camera", 10);
            playerCamera.gameObject.AddComponent<CinemachineImpulseListener>();
            VirtualCamera(cinemachine, "Cinemachine Virtual Event Camera", 5);

            // The controller reads its main camera when it wakes; the manager finds its parts
            // among the awake ones.
            controller.AutoGetComponents();
            root.SetActive(true);
            manager.AutoGetComponents();
            return manager;
        }

        private static TSVirtualCamera VirtualCamera(GameObject parent, string name, int priority)
        {
            GameObject cameraObject = GameScene.Child(parent, name);
            TSVirtualCamera virtualCamera = cameraObject.AddComponent<TSVirtualCamera>();
            virtualCamera.Priority = priority;
            virtualCamera.m_Lens.OrthographicSize = 6f;
            virtualCamera.AddCinemachineComponent<CinemachineFramingTransposer>();
            cameraObject.AddComponent<CinemachineConfiner>();
            return virtualCamera;
        }

        /// <summary>
        /// The player prefab (GameScene.BuildCharacter) on the Player layer tagged Character, with
        /// the weapon attack on "#Attacks"; initialized as the player spawner does.
        /// </summary>
        public static PlayerCharacter BuildPlayer(Vector3 position)
        {
            PlayerCharacter player = GameScene.BuildCharacter<PlayerCharacter>(CharacterNames.MagicSwordman, position, new Vector2(1f, 2f));
            player.gameObject.layer = TSLayers.Player;
            player.gameObject.tag = GameTags.Character.ToString();
            GameScene.AddAttack(player, HitmarkNames.WeaponAttack1, new Vector2(2f, 2f));
            return GameScene.Spawn(player);
        }

        /// <summary>
        /// A boss of the stage, standing at local x under the boss spawner that starts it: body and
        /// parts (GameScene.BuildCharacter), woken with the stage.
        /// </summary>
        public static BossCharacterSpawner AddBoss(GameObject stage, CharacterNames bossName, float x)
        {
            GameObject spawnerObject = GameScene.Child(stage, "BossCharacterSpawner");
            spawnerObject.transform.localPosition = new Vector3(x, 0f, 0f);
            BossCharacterSpawner spawner = spawnerObject.AddComponent<BossCharacterSpawner>();
            spawner.Name = bossName;
            spawner.CustomSpawn = true;

            BossCharacter boss = GameScene.BuildCharacter<BossCharacter>(bossName, Vector3.zero, new Vector2(2f, 4f));
            boss.gameObject.tag = GameTags.Character.ToString();
            boss.transform.SetParent(spawnerObject.transform, false);
            boss.gameObject.SetActive(true);
            spawner.BossCharacter = boss;
            return spawner;
        }

        /// <summary>
        /// A stage prefab as it is stored (inactive): the stage system named after its stage and
        /// the player spawner. The caller adds the stage's objects, then spawns it.
        /// </summary>
        public static StageSystem BuildStagePrefab(StageNames stageName)
        {
            GameObject root = new GameObject(stageName.ToString());
            root.SetActive(false);
            StageSystem stage = root.AddComponent<StageSystem>();
            stage.Name = stageName;
            stage.AutoSetting();
            GameScene.Child(root, "PlayerCharacterSpawner").AddComponent<PlayerCharacterSpawner>();
            return stage;
        }

        /// <summary>
        /// What the main scene does with the stage prefab it loads: spawns it under the scene
        /// (through the pool, which calls OnSpawn) and hands it to the GameManager.
        /// </summary>
        public static StageSystem SpawnStage(StageSystem prefab)
        {
            XScene scene = Object.FindObjectOfType<XScene>();
            StageSystem stage = ResourcesManager.Instantiate<StageSystem>(prefab.gameObject, scene != null ? scene.transform : null);
            GameApp.Instance.gameManager.SetStage(stage);
            return stage;
        }

        /// <summary>
        /// A stage exit, built inactive as a prefab holds it: the milestone with its destination
        /// and, on it, the trigger area that moves the player on when the player enters it.
        /// </summary>
        public static Milestone AddExit(GameObject stage, float x, Milestone.Destinations destination)
        {
            GameObject exit = GameScene.Child(stage, "Milestone");
            exit.SetActive(false);
            exit.transform.localPosition = new Vector3(x, 0f, 0f);
            exit.AddComponent<BoxCollider2D>();
            Milestone milestone = exit.AddComponent<Milestone>();
            milestone.Destination = destination;
            milestone.Direction = Directions.Right;

            StageTriggerAreaEvent stageEvent = AddArea<StageTriggerAreaEvent>(exit, "Stage Trigger Area", 0f, new Vector2(2f, 4f));
            TriggerArea triggerArea = stageEvent.GetComponent<TriggerArea>();
            stageEvent.AutoGetComponents();

            milestone.TriggerArea = triggerArea;
            milestone.AutoGetComponents();
            exit.SetActive(true);
            return milestone;
        }

        /// <summary>
        /// An NPC at local x under the stage prefab, as it holds it: its collider and, on
        /// "Renderer", the sprite and the animator (set in the inspector, which NPC's own lookup
        /// leaves to it).
        /// </summary>
        public static NPC BuildNpc(GameObject stage, NPCNames npcName, float x)
        {
            GameObject root = GameScene.Child(stage, npcName.ToString());
            root.SetActive(false);
            root.transform.localPosition = new Vector3(x, 0f, 0f);
            BoxCollider2D collider = root.AddComponent<BoxCollider2D>();
            collider.isTrigger = true;
            NPC npc = root.AddComponent<NPC>();
            npc.NPCName = npcName;
            npc.AutoSetting();
            GameObject renderer = GameScene.Child(root, "Renderer");
            npc.Collider = collider;
            npc.Renderer = renderer.AddComponent<SpriteRenderer>();
            npc.Animator = renderer.AddComponent<Animator>();
            // A serialized event is never null in a prefab.
            npc.OnDespawnDialoguePopupEvent = new UnityEngine.Events.UnityEvent();
            root.SetActive(true);
            return npc;
        }

        /// <summary>
        /// The dialogue popup screen as its prefab holds it: the portrait's name and class texts
        /// and the typing text of the line, woken with those fields set.
        /// </summary>
        public static UIDialoguePopup BuildDialoguePopup()
        {
            GameObject root = new GameObject("UIDialoguePopup");
            root.SetActive(false);
            root.AddComponent<RectTransform>();
            UIDialoguePopup popup = root.AddComponent<UIDialoguePopup>();
            GameObject portrait = GameScene.Child(GameScene.Child(root, "Rect"), "UIDialoguePortrait");
            GameScene.Child(portrait, "Name Text").AddComponent<TMPro.TextMeshProUGUI>();
            GameScene.Child(portrait, "Class Text").AddComponent<TMPro.TextMeshProUGUI>();
            GameObject line = GameScene.Child(root, "Typing Text");
            line.AddComponent<TMPro.TextMeshProUGUI>();
            UITypingText typingText = line.AddComponent<UITypingText>();
            typingText.AutoGetComponents();
            popup.AutoGetComponents();
            // The editor's lookup sees the inactive prefab's children too.
            popup.TypingText = typingText;
            root.SetActive(true);
            return popup;
        }

        /// <summary>
        /// A trigger area with its event at local x under parent, woken (its events collected) only
        /// when parent wakes: the trigger collider and the TriggerArea watching for the player.
        /// </summary>
        public static T AddArea<T>(GameObject parent, string name, float x, Vector2 size) where T : TriggerAreaEvent
        {
            GameObject area = GameScene.Child(parent, name);
            area.transform.localPosition = new Vector3(x, 0f, 0f);
            BoxCollider2D trigger = area.AddComponent<BoxCollider2D>();
            trigger.isTrigger = true;
            trigger.size = size;
            TriggerArea triggerArea = area.AddComponent<TriggerArea>();
            triggerArea.AutoGetComponents();
            triggerArea.AutoSetting();
            return area.AddComponent<T>();
        }

    }
}
