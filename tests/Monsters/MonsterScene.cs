using System.Collections.Generic;
using BeldeRen;
using ObmeRix.AI;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// Builds what a stage scene and the character prefabs hold for the monster tests: a started
    /// game with a selected character, the GameManager, a floor, the player and monsters
    /// assembled from their parts (body collider with feet at the object's position, a hit box
    /// with the vital and life on "Vital", the animator with its attack-event receiver on "Model",
    /// attacks on "#Attacks"), and AI brains whose states use the game's own actions and decisions.
    /// </summary>
    internal static class MonsterScene
    {
        /// <summary> A new profile in slot 0 playing the MagicSwordman, the GameManager and a floor at y 0. </summary>
        public static void StartGame()
        {
            GameApp.Instance.data.CreateProfile(0);
            GameApp.Instance.data.SelectProfile(0);
            GameApp.GetSelectedProfile().AddAndSelectCharacter(CharacterNames.MagicSwordman);

            new GameObject("GameManager").AddComponent<GameManager>();

            GameObject floor = new GameObject("Floor");
            floor.layer = TSLayers.Platforms;
            floor.transform.position = new Vector3(0f, -0.5f, 0f);
            floor.AddComponent<BoxCollider2D>().size = new Vector2(200f, 1f);
        }

        /// <summary> The UI root with the HUD canvas and the gauge manager, which a boss's vital uses. </summary>
        public static void BuildUI()
        {
            GameObject root = new GameObject("UIManager");
            UIManager uiManager = root.AddComponent<UIManager>();
            CanvasOrder hud = Child(root, "HUD Canvas").AddComponent<CanvasOrder>();
            hud.gameObject.AddComponent<Canvas>();
            hud.OrderName = CanvasOrderNames.HUD;
            hud.AutoGetComponents();
            Child(root, "Gauge Manager").AddComponent<UIGaugeManager>();
            root.AddComponent<UICanvasManager>();
            uiManager.AutoGetComponents();
        }

        /// <summary>
        /// The player with its weapon attack, initialized as the player spawner does, holding the
        /// attack power an equipped weapon gives.
        /// </summary>
        public static PlayerCharacter SpawnPlayer(float x, float weaponAttack = 40f)
        {
            GameObject go = Body("PlayerCharacter", x);
            PlayerCharacter player = go.AddComponent<PlayerCharacter>();
            player.Name = CharacterNames.MagicSwordman;
            AddParts(go, typeof(PlayerVital), HitmarkNames.WeaponAttack1);
            go.SetActive(true);
            player.Initialization();
            player.Stat.Add(StatNames.PhysicalAttack, weaponAttack);
            return player;
        }

        /// <summary>
        /// The monster's body and parts with its attack, built inactive as a prefab is stored; the
        /// caller adds the brain, then spawns it.
        /// </summary>
        public static T BuildMonster<T>(CharacterNames name, float x, HitmarkNames attack) where T : MonsterCharacter
        {
            GameObject go = Body(name.ToString(), x);
            T monster = go.AddComponent<T>();
            monster.Name = name;
            AddParts(go, typeof(BossCharacter).IsAssignableFrom(typeof(T)) ? typeof(BossVital) : typeof(Vital), attack);
            return monster;
        }

        /// <summary> Activates the built monster and initializes it, as CharacterSpawner does after a spawn. </summary>
        public static void Spawn(MonsterCharacter monster)
        {
            monster.gameObject.SetActive(true);
            monster.Initialization();
        }

        /// <summary> A body built inactive: collider, kinematic body and physics controller. </summary>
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

        private static void AddParts(GameObject go, System.Type vitalType, HitmarkNames attack)
        {
            TSCharacter character = go.GetComponent<TSCharacter>();

            GameObject vitalObject = Child(go, "Vital");
            BoxCollider2D hitBox = vitalObject.AddComponent<BoxCollider2D>();
            hitBox.size = new Vector2(1f, 2f);
            hitBox.offset = new Vector2(0f, 1f);
            vitalObject.AddComponent<Life>();
            Vital vital = (Vital)vitalObject.AddComponent(vitalType);
            vital.AutoSetting();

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
            area.size = new Vector2(2f, 2f);
            area.offset = new Vector2(0f, 1f);
            attackObject.AddComponent<AttackAreaEntity>().Name = attack;

            character.AutoGetComponents();
        }

        /// <summary> Declares animator triggers, as the character's animator controller asset holds them. </summary>
        public static void AddTriggers(TSCharacter character, params string[] triggers)
        {
            Animator animator = character.GetComponentInChildren<Animator>(true);
            for (int i = 0; i < triggers.Length; i++)
            {
                animator.SetTrigger(triggers[i]);
                animator.ResetTrigger(triggers[i]);
            }
        }

        /// <summary> Declares an animator float, as the character's animator controller asset holds it. </summary>
        public static void AddFloat(TSCharacter character, string name)
        {
            character.GetComponentInChildren<Animator>(true).SetFloat(name, 0f);
        }

        /// <summary>
        /// The attacker's attack lands on the target's vital, as a hit aimed at one target does
        /// (AttackEntity.SetTarget, then activated by the attack system).
        /// </summary>
        public static void Strike(TSCharacter attacker, TSCharacter target, HitmarkNames attack)
        {
            attacker.Attack.FindEntity(attack).SetTarget(target.MyVital);
            attacker.Attack.Activate(attack);
        }

        /// <summary> Strikes until the target dies; false if it still lives after 100 hits. </summary>
        public static bool StrikeToDeath(TSCharacter attacker, TSCharacter target, HitmarkNames attack)
        {
            for (int i = 0; i < 100 && target.IsAlive; i++)
            {
                Strike(attacker, target, attack);
            }
            return !target.IsAlive;
        }

        // --- [ Brain ] ---

        /// <summary> A "Brain" child of the monster with no states yet. </summary>
        public static TSAIBrain AddBrain(TSCharacter owner)
        {
            TSAIBrain brain = Child(owner.gameObject, "Brain").AddComponent<TSAIBrain>();
            brain.Owner = owner;
            return brain;
        }

        /// <summary> An action or decision on its own child of parent, with its owner and brain slots filled. </summary>
        public static T Add<T>(TSAIBrain brain, Component parent = null) where T : Component
        {
            T part = Child((parent != null ? parent : brain).gameObject, typeof(T).Name).AddComponent<T>();
            if (part is AIAction action)
            {
                action.Owner = brain.Owner;
                action.Brain = brain;
            }
            if (part is AIDecision decision)
            {
                decision.Owner = brain.Owner;
                decision.Brain = brain;
            }
            return part;
        }

        public static TSAIState State(TSAIBrain brain, string name, AIAction action, params TSAITransition[] transitions)
        {
            TSAIState state = new TSAIState
            {
                StateName = name,
                Actions = new List<AIAction> { action },
                Transitions = new List<TSAITransition>(transitions),
            };
            brain.States.Add(state);
            return state;
        }

        public static TSAITransition To(AIDecision decision, string trueState)
        {
            return new TSAITransition { Decision = decision, TrueState = trueState };
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }
    }
}
