using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// What several test folders build alike: the GameManager with a new profile, floors, the UI
    /// root and characters assembled as their prefabs hold them.
    /// </summary>
    public static class GameScene
    {
        #region Game

        /// <summary> The scene's GameManager and a new profile in slot 0 playing characterName. </summary>
        public static VProfile StartGame(CharacterNames characterName = CharacterNames.MagicSwordman)
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            return NewProfile(characterName);
        }

        /// <summary> A new profile in slot 0, selected, playing characterName. </summary>
        public static VProfile NewProfile(CharacterNames characterName = CharacterNames.MagicSwordman)
        {
            GameApp.Instance.data.CreateProfile(0);
            GameApp.Instance.data.SelectProfile(0);
            VProfile profile = GameApp.GetSelectedProfile();
            profile.AddAndSelectCharacter(characterName);
            return profile;
        }

        #endregion

        #region Level

        /// <summary> A solid floor (layer Platforms) from left to right whose top is at y 0. </summary>
        public static GameObject BuildFloor(float left, float right)
        {
            return BuildBlock("Floor", left, right, -1f, 0f);
        }

        /// <summary> A solid block (layer Platforms) covering [left, right] x [bottom, top]. </summary>
        public static GameObject BuildBlock(string name, float left, float right, float bottom, float top)
        {
            GameObject block = new GameObject(name);
            block.layer = TSLayers.Platforms;
            block.transform.position = new Vector3((left + right) * 0.5f, (bottom + top) * 0.5f, 0f);
            block.AddComponent<BoxCollider2D>().size = new Vector2(right - left, top - bottom);
            return block;
        }

        #endregion

        #region UI

        /// <summary>
        /// The UI root, built inactive and woken: a canvas per name with the canvas manager, the details
        /// manager, the popup manager with its select controller, the gauge manager and the HUD player
        /// panel with its skill row, each as asked.
        /// </summary>
        public static UIManager BuildUI(CanvasOrderNames[] canvases = null, bool popups = true, bool details = false, bool gauges = false, bool skillRow = false)
        {
            GameObject root = new GameObject("UIManager");
            root.SetActive(false);
            UIManager uiManager = root.AddComponent<UIManager>();
            if (canvases != null)
            {
                foreach (CanvasOrderNames orderName in canvases)
                {
                    GameObject canvasObject = Child(root, orderName + " Canvas");
                    canvasObject.AddComponent<Canvas>();
                    CanvasOrder canvas = orderName == CanvasOrderNames.Notice
                        ? canvasObject.AddComponent<NoticeCanvasOrder>()
                        : canvasObject.AddComponent<CanvasOrder>();
                    canvas.OrderName = orderName;
                    canvas.AutoGetComponents();
                }
                root.AddComponent<UICanvasManager>();
            }
            if (details)
            {
                Child(root, "Details Manager").AddComponent<UIDetailsManager>();
            }
            if (popups)
            {
                GameObject popup = Child(root, "Popup Manager");
                popup.AddComponent<CanvasGroup>();
                popup.AddComponent<UIPopupSelectController>();
                popup.AddComponent<UIPopupManager>().AutoGetComponents();
            }
            if (gauges)
            {
                Child(root, "Gauge Manager").AddComponent<UIGaugeManager>();
            }
            if (skillRow)
            {
                GameObject hud = Child(root, "HUD Player Character");
                HUDSkillCommand skillCommand = Child(hud, "#Skills").AddComponent<HUDSkillCommand>();
                skillCommand.AutoGetComponents();
                hud.AddComponent<HUDPlayerCharacter>().SkillCommand = skillCommand;
            }

            root.SetActive(true);
            uiManager.AutoGetComponents();
            return uiManager;
        }

        #endregion

        #region Characters

        /// <summary>
        /// A character prefab (inactive), T on its root: the body (collider of bodySize, feet at the
        /// position, kinematic body, physics controller), the hit box with life and vital on "Vital",
        /// the systems and movement on the root, the animator and its attack events on "Model".
        /// </summary>
        public static T BuildCharacter<T>(CharacterNames characterName, Vector3 position, Vector2 bodySize) where T : TSCharacter
        {
            bool isPlayer = typeof(PlayerCharacter).IsAssignableFrom(typeof(T));
            GameObject go = new GameObject(isPlayer ? "PlayerCharacter" : characterName.ToString());
            go.SetActive(false);
            go.transform.position = position;
            BoxCollider2D body = go.AddComponent<BoxCollider2D>();
            body.size = bodySize;
            body.offset = new Vector2(0f, bodySize.y * 0.5f);
            go.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            go.AddComponent<TSPhysicsController>().AutoGetComponents();
            T character = go.AddComponent<T>();
            character.Name = characterName;

            GameObject vitalObject = Child(go, "Vital");
            BoxCollider2D hitBox = vitalObject.AddComponent<BoxCollider2D>();
            hitBox.size = body.size;
            hitBox.offset = body.offset;
            vitalObject.AddComponent<Life>();
            System.Type vitalType = isPlayer ? typeof(PlayerVital)
                : typeof(BossCharacter).IsAssignableFrom(typeof(T)) ? typeof(BossVital) : typeof(Vital);
            ((Vital)vitalObject.AddComponent(vitalType)).AutoSetting();

            go.AddComponent<StatSystem>().Owner = character;
            go.AddComponent<BuffSystem>();
            go.AddComponent<SkillSystem>().Owner = character;
            go.AddComponent<AttackSystem>().Owner = character;
            go.AddComponent<TSCharacterHorizontalMovement>();

            GameObject model = Child(go, "Model");
            model.AddComponent<Animator>();
            CharacterAnimator animator = isPlayer
                ? (CharacterAnimator)model.AddComponent<PlayerCharacterAnimator>()
                : model.AddComponent<MonsterCharacterAnimator>();
            animator.AutoGetComponents();
            model.AddComponent<CharacterAttackAnimationEvent>();

            character.AutoGetComponents();
            return character;
        }

        /// <summary>
        /// The player prefab's root (inactive) for jobs that reach only its systems: the 1 x 2 body
        /// collider moved by bodyOffset, kinematic body, physics controller, systems and the hit box
        /// with life and PlayerVital on "Vital". The caller adds what its job reaches, then wakes it.
        /// </summary>
        public static PlayerCharacter BuildPlayerSystems(CharacterNames characterName, Vector3 position, Vector2 bodyOffset)
        {
            GameObject root = new GameObject("PlayerCharacter");
            root.SetActive(false);
            root.transform.position = position;

            PlayerCharacter player = root.AddComponent<PlayerCharacter>();
            player.Name = characterName;
            BoxCollider2D body = root.AddComponent<BoxCollider2D>();
            body.size = new Vector2(1f, 2f);
            body.offset = bodyOffset;
            root.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            root.AddComponent<TSPhysicsController>().AutoGetComponents();
            root.AddComponent<StatSystem>().Owner = player;
            root.AddComponent<BuffSystem>();
            root.AddComponent<SkillSystem>().Owner = player;
            root.AddComponent<AttackSystem>();

            GameObject vital = Child(root, "Vital");
            BoxCollider2D hitBox = vital.AddComponent<BoxCollider2D>();
            hitBox.size = body.size;
            hitBox.offset = body.offset;
            vital.AddComponent<Life>();
            vital.AddComponent<PlayerVital>();
            return player;
        }

        /// <summary> Fills the player's fields as the editor does, then activates and initializes it as the spawner does. </summary>
        public static PlayerCharacter Wake(PlayerCharacter player)
        {
            player.AutoGetComponents();
            return Spawn(player);
        }

        /// <summary> An attack area of size in front of the body's middle, under "#Attacks" and named after its hitmark. </summary>
        public static void AddAttack(TSCharacter character, HitmarkNames attack, Vector2 size)
        {
            GameObject attackObject = Child(Child(character.gameObject, "#Attacks"), attack.ToString());
            BoxCollider2D area = attackObject.AddComponent<BoxCollider2D>();
            area.isTrigger = true;
            area.size = size;
            area.offset = new Vector2(0f, 1f);
            attackObject.AddComponent<AttackAreaEntity>().Name = attack;
        }

        /// <summary> Activates the built character and initializes it, as CharacterSpawner does after a spawn. </summary>
        public static T Spawn<T>(T character) where T : TSCharacter
        {
            character.gameObject.SetActive(true);
            character.Initialization();
            return character;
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

        /// <summary> Strikes until the target dies; false if it still lives after maxHits hits. </summary>
        public static bool StrikeToDeath(TSCharacter attacker, TSCharacter target, HitmarkNames attack, int maxHits = 100)
        {
            for (int i = 0; i < maxHits && target.IsAlive; i++)
            {
                Strike(attacker, target, attack);
            }
            return !target.IsAlive;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        #endregion
    }
}
