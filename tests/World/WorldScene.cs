using Cinemachine;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// Builds what a playing scene and its prefabs hold for the world jobs (quests, dialogue,
    /// tutorials, stages, cinematics): the GameManager with a new profile, the UI root and the
    /// objects the stage prefabs carry, from their components with the fields the editor sets.
    /// </summary>
    internal static class WorldScene
    {
        /// <summary> The scene's GameManager and a new profile in slot 0 playing the swordman. </summary>
        public static VProfile StartGame()
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            return NewProfile();
        }

        /// <summary> A new profile in slot 0, selected, playing the swordman. </summary>
        public static VProfile NewProfile()
        {
            GameApp.Instance.data.CreateProfile(0);
            GameApp.Instance.data.SelectProfile(0);
            VProfile profile = GameApp.GetSelectedProfile();
            profile.AddAndSelectCharacter(CharacterNames.MagicSwordman);
            return profile;
        }

        /// <summary>
        /// The UI root: the canvas manager with the HUD, Ingame, Popup and Notice canvases, the
        /// popup manager, the gauge manager and the cinematic bars.
        /// </summary>
        public static UIManager BuildUI()
        {
            GameObject root = new GameObject("UIManager");
            root.SetActive(false);
            UIManager uiManager = root.AddComponent<UIManager>();

            Canvas<CanvasOrder>(root, CanvasOrderNames.HUD);
            Canvas<CanvasOrder>(root, CanvasOrderNames.Ingame);
            Canvas<CanvasOrder>(root, CanvasOrderNames.Popup);
            NoticeCanvasOrder notice = Canvas<NoticeCanvasOrder>(root, CanvasOrderNames.Notice);
            notice.QuestRect = Child(notice.gameObject, "#Quest").AddComponent<RectTransform>();
            notice.SoliloquyRect = Child(notice.gameObject, "#Soliloquy").AddComponent<RectTransform>();

            GameObject popup = Child(root, "Popup Manager");
            popup.AddComponent<CanvasGroup>();
            popup.AddComponent<UIPopupSelectController>();
            UIPopupManager popupManager = popup.AddComponent<UIPopupManager>();
            Child(root, "Gauge Manager").AddComponent<UIGaugeManager>();
            UICinematicBar cinematicBar = Child(root, "UICinematicBar").AddComponent<UICinematicBar>();
            Child(cinematicBar.gameObject, "Top Bar").AddComponent<RectTransform>();
            Child(cinematicBar.gameObject, "Bottom Bar").AddComponent<RectTransform>();
            cinematicBar.AutoGetComponents();

            // The canvas manager collects its canvases when it wakes.
            root.AddComponent<UICanvasManager>();
            root.SetActive(true);
            popupManager.AutoGetComponents();
            uiManager.AutoGetComponents();
            return uiManager;
        }

        /// <summary> A solid floor (layer Platforms) whose top is at y 0. </summary>
        public static GameObject BuildFloor(float left, float right)
        {
            GameObject floor = new GameObject("Floor");
            floor.layer = TSLayers.Platforms;
            floor.transform.position = new Vector3((left + right) * 0.5f, -0.5f, 0f);
            floor.AddComponent<BoxCollider2D>().size = new Vector2(right - left, 1f);
            return floor;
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

            GameObject mainCamera = Child(root, "MainCamera");
            mainCamera.AddComponent<Camera>().orthographic = true;
            mainCamera.AddComponent<CinemachineBrain>();

            GameObject cinemachine = Child(root, "#Cinemachine");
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
            GameObject cameraObject = Child(parent, name);
            TSVirtualCamera virtualCamera = cameraObject.AddComponent<TSVirtualCamera>();
            virtualCamera.Priority = priority;
            virtualCamera.m_Lens.OrthographicSize = 6f;
            virtualCamera.AddCinemachineComponent<CinemachineFramingTransposer>();
            cameraObject.AddComponent<CinemachineConfiner>();
            return virtualCamera;
        }

        /// <summary>
        /// The player prefab: body collider (feet at the object's position) with a kinematic body
        /// on the Player layer tagged Character, the systems and movement on the root, the hit
        /// box with the vital on "Vital", the animator on "Model" and the weapon attack on
        /// "#Attacks"; initialized as the player spawner does.
        /// </summary>
        public static PlayerCharacter BuildPlayer(Vector3 position)
        {
            GameObject root = new GameObject("PlayerCharacter");
            root.SetActive(false);
            root.transform.position = position;
            root.layer = TSLayers.Player;
            root.tag = GameTags.Character.ToString();

            PlayerCharacter player = root.AddComponent<PlayerCharacter>();
            player.Name = CharacterNames.MagicSwordman;
            BoxCollider2D body = root.AddComponent<BoxCollider2D>();
            body.size = new Vector2(1f, 2f);
            body.offset = new Vector2(0f, 1f);
            root.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            root.AddComponent<TSPhysicsController>().AutoGetComponents();
            root.AddComponent<StatSystem>().Owner = player;
            root.AddComponent<BuffSystem>();
            root.AddComponent<SkillSystem>().Owner = player;
            root.AddComponent<AttackSystem>().Owner = player;
            root.AddComponent<TSCharacterHorizontalMovement>();

            GameObject vital = Child(root, "Vital");
            BoxCollider2D hitBox = vital.AddComponent<BoxCollider2D>();
            hitBox.size = body.size;
            hitBox.offset = body.offset;
            vital.AddComponent<Life>();
            vital.AddComponent<PlayerVital>().AutoSetting();

            GameObject model = Child(root, "Model");
            model.AddComponent<Animator>();
            model.AddComponent<PlayerCharacterAnimator>().AutoGetComponents();

            AddAttack(root, HitmarkNames.WeaponAttack1);

            player.AutoGetComponents();
            root.SetActive(true);
            player.Initialization();
            return player;
        }

        /// <summary>
        /// A boss of the stage, standing at local x under the boss spawner that starts it: body and
        /// parts (boss vital on "Vital", animator on "Model").
        /// </summary>
        public static BossCharacterSpawner AddBoss(GameObject stage, CharacterNames bossName, float x)
        {
            GameObject spawnerObject = Child(stage, "BossCharacterSpawner");
            spawnerObject.transform.localPosition = new Vector3(x, 0f, 0f);
            BossCharacterSpawner spawner = spawnerObject.AddComponent<BossCharacterSpawner>();
            spawner.Name = bossName;
            spawner.CustomSpawn = true;

            GameObject root = Child(spawnerObject, bossName.ToString());
            root.tag = GameTags.Character.ToString();
            BossCharacter boss = root.AddComponent<BossCharacter>();
            boss.Name = bossName;
            BoxCollider2D body = root.AddComponent<BoxCollider2D>();
            body.size = new Vector2(2f, 4f);
            body.offset = new Vector2(0f, 2f);
            root.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            root.AddComponent<TSPhysicsController>().AutoGetComponents();
            root.AddComponent<StatSystem>().Owner = boss;
            root.AddComponent<BuffSystem>();
            root.AddComponent<SkillSystem>().Owner = boss;
            root.AddComponent<AttackSystem>().Owner = boss;
            root.AddComponent<TSCharacterHorizontalMovement>();

            GameObject vital = Child(root, "Vital");
            BoxCollider2D hitBox = vital.AddComponent<BoxCollider2D>();
            hitBox.size = body.size;
            hitBox.offset = body.offset;
            vital.AddComponent<Life>();
            vital.AddComponent<BossVital>().AutoSetting();

            GameObject model = Child(root, "Model");
            model.AddComponent<Animator>();
            model.AddComponent<MonsterCharacterAnimator>().AutoGetComponents();

            boss.AutoGetComponents();
            spawner.BossCharacter = boss;
            return spawner;
        }

        /// <summary> Hits the target with the attacker's attack until it dies (at most 1000 hits). </summary>
        public static void StrikeToDeath(TSCharacter attacker, TSCharacter target, HitmarkNames attack)
        {
            for (int i = 0; i < 1000 && target.IsAlive; i++)
            {
                attacker.Attack.FindEntity(attack).SetTarget(target.MyVital);
                attacker.Attack.Activate(attack);
            }
        }

        /// <summary> An attack area under "#Attacks", named after its hitmark. </summary>
        public static void AddAttack(GameObject character, HitmarkNames attack)
        {
            GameObject attackObject = Child(Child(character, "#Attacks"), attack.ToString());
            BoxCollider2D area = attackObject.AddComponent<BoxCollider2D>();
            area.isTrigger = true;
            area.size = new Vector2(2f, 2f);
            area.offset = new Vector2(0f, 1f);
            attackObject.AddComponent<AttackAreaEntity>().Name = attack;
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
            Child(root, "PlayerCharacterSpawner").AddComponent<PlayerCharacterSpawner>();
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
            GameObject exit = Child(stage, "Milestone");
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
        /// An NPC as the stage prefab holds it: its collider and, on "Renderer", the sprite and
        /// the animator (set in the inspector, which NPC's own lookup leaves to it).
        /// </summary>
        public static NPC BuildNpc(NPCNames npcName, Vector3 position)
        {
            GameObject root = new GameObject(npcName.ToString());
            root.SetActive(false);
            root.transform.position = position;
            BoxCollider2D collider = root.AddComponent<BoxCollider2D>();
            collider.isTrigger = true;
            NPC npc = root.AddComponent<NPC>();
            npc.NPCName = npcName;
            npc.AutoSetting();
            GameObject renderer = Child(root, "Renderer");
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
            GameObject portrait = Child(Child(root, "Rect"), "UIDialoguePortrait");
            Child(portrait, "Name Text").AddComponent<TMPro.TextMeshProUGUI>();
            Child(portrait, "Class Text").AddComponent<TMPro.TextMeshProUGUI>();
            GameObject line = Child(root, "Typing Text");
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
            GameObject area = Child(parent, name);
            area.transform.localPosition = new Vector3(x, 0f, 0f);
            BoxCollider2D trigger = area.AddComponent<BoxCollider2D>();
            trigger.isTrigger = true;
            trigger.size = size;
            TriggerArea triggerArea = area.AddComponent<TriggerArea>();
            triggerArea.AutoGetComponents();
            triggerArea.AutoSetting();
            return area.AddComponent<T>();
        }

        private static T Canvas<T>(GameObject root, CanvasOrderNames orderName) where T : CanvasOrder
        {
            GameObject canvasObject = Child(root, orderName + " Canvas");
            canvasObject.AddComponent<Canvas>();
            T canvas = canvasObject.AddComponent<T>();
            canvas.OrderName = orderName;
            canvas.AutoGetComponents();
            return canvas;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
