using ObmeRix.Data;
using ObmeRix.Data.Game;
using BeldeRen;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// What a playing scene holds for the developer tools: the GameManager, a new profile in slot 0
    /// playing the MagicSwordman, the UI root with its popup manager, the developer GUI as a scene
    /// object, and fighters assembled from their parts as their prefabs hold them.
    /// </summary>
    internal static class DevelopScene
    {
        public static VProfile StartGame()
        {
            new GameObject("GameManager").AddComponent<GameManager>();

            GameApp.Instance.data.CreateProfile(0);
            GameApp.Instance.data.SelectProfile(0);
            VProfile profile = GameApp.GetSelectedProfile();
            profile.AddAndSelectCharacter(CharacterNames.MagicSwordman);
            return profile;
        }

        /// <summary> The UI root with the popup manager, which taking an item asks for the inventory. </summary>
        public static void BuildUI()
        {
            GameObject root = new GameObject("UIManager");
            root.SetActive(false);
            UIManager uiManager = root.AddComponent<UIManager>();
            GameObject popup = new GameObject("Popup Manager");
            popup.transform.SetParent(root.transform, false);
            popup.AddComponent<CanvasGroup>();
            popup.AddComponent<UIPopupSelectController>();
            uiManager.PopupManager = popup.AddComponent<UIPopupManager>();
            uiManager.PopupManager.AutoGetComponents();
            root.SetActive(true);
        }

        /// <summary>
        /// The panel hides its object in Awake; it is switched back on as a developer does in the
        /// editor, so that its Update reads F1.
        /// </summary>
        public static DeveloperGUI AddDeveloperGUI()
        {
            DeveloperGUI gui = new GameObject("DeveloperGUI").AddComponent<DeveloperGUI>();
            gui.gameObject.SetActive(true);
            return gui;
        }

        /// <summary> The player prefab's parts that fighting reaches, initialized as the spawner does. </summary>
        public static PlayerCharacter SpawnPlayer(float x, HitmarkNames attack)
        {
            GameObject go = Body("PlayerCharacter", x);
            PlayerCharacter player = go.AddComponent<PlayerCharacter>();
            player.Name = CharacterNames.MagicSwordman;
            AddParts(go, typeof(PlayerVital), attack);
            go.SetActive(true);
            player.Initialization();
            return player;
        }

        /// <summary> Built inactive as a prefab is stored, then activated and initialized as CharacterSpawner does. </summary>
        public static MonsterCharacter SpawnMonster(CharacterNames name, float x, HitmarkNames attack)
        {
            GameObject go = Body(name.ToString(), x);
            MonsterCharacter monster = go.AddComponent<MonsterCharacter>();
            monster.Name = name;
            AddParts(go, typeof(Vital), attack);
            go.SetActive(true);
            monster.Initialization();
            return monster;
        }

        /// <summary> The attack's animation event switches its area on for a few frames. </summary>
        public static void Swing(TSCharacter attacker, HitmarkNames attack)
        {
            CharacterAttackAnimationEvent swing = attacker.GetComponentInChildren<CharacterAttackAnimationEvent>();
            swing.CallAttackAnimationEvent(attack.ToString());
            Engine.Frames(3);
            swing.CallStopAttackAnimationEvent(attack.ToString());
            Engine.Frame();
        }

        private static GameObject Body(string name, float x)
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            go.transform.position = new Vector3(x, 0f, 0f);
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1f, 2f);
            box.offset = new Vector2(0f, 1f);
            go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            go.AddComponent<TSPhysicsController>().AutoGetComponents();
            return go;
        }

        /// <summary>
        /// The vital with its life and hit box, the systems, the model with its animator and
        /// attack animation event, and one attack area in front of the body.
        /// </summary>
        private static void AddParts(GameObject go, System.Type vitalType, HitmarkNames attack)
        {
            TSCharacter character = go.GetComponent<TSCharacter>();

            GameObject vitalObject = Child(go, "Vital");
            BoxCollider2D hitBox = vitalObject.AddComponent<BoxCollider2D>();
            hitBox.size = new Vector2(1f, 2f);
            hitBox.offset = new Vector2(0f, 1f);
            vitalObject.AddComponent<Life>();
            ((Vital)vitalObject.AddComponent(vitalType)).AutoSetting();

            go.AddComponent<StatSystem>().Owner = character;
            go.AddComponent<BuffSystem>();
            go.AddComponent<SkillSystem>().Owner = character;
            go.AddComponent<AttackSystem>().Owner = character;
            go.AddComponent<TSCharacterHorizontalMovement>();

            GameObject model = Child(go, "Model");
            model.AddComponent<Animator>();
            CharacterAnimator animator = character is MonsterCharacter
                ? (CharacterAnimator)model.AddComponent<MonsterCharacterAnimator>()
                : model.AddComponent<PlayerCharacterAnimator>();
            animator.AutoGetComponents();
            model.AddComponent<CharacterAttackAnimationEvent>();

            GameObject attackObject = Child(Child(go, "#Attacks"), attack.ToString());
            BoxCollider2D area = attackObject.AddComponent<BoxCollider2D>();
            area.isTrigger = true;
            area.size = new Vector2(3f, 2f);
            area.offset = new Vector2(0f, 1f);
            attackObject.AddComponent<AttackAreaEntity>().Name = attack;

            character.AutoGetComponents();
        }

        private static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        /// <summary> Clicks the control with this text in the next OnGUI pass. </summary>
        public static void Click(string text)
        {
            GUI.Click(text);
            Engine.Frame();
        }
    }
}
