using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Feedbacks;
using ObmeRix.Projectiles;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// Builds what a stage scene and the character prefabs would hold for the combat tests: a
    /// started game with the MagicSwordman selected, the GameManager, a floor, and characters
    /// assembled from their parts (body collider, model with animator, a vital with life and a hit
    /// collider, stat/buff/skill/attack systems).
    /// </summary>
    public static class CombatScene
    {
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

        public static PlayerCharacter SpawnPlayer(float x)
        {
            GameObject go = Body("Player", x);
            PlayerCharacter player = go.AddComponent<PlayerCharacter>();
            player.Name = CharacterNames.MagicSwordman;
            AddParts(go);
            go.GetComponentInChildren<Animator>().gameObject.AddComponent<CharacterAttackAnimationEvent>();
            player.Initialization();
            return player;
        }

        /// <summary> Built inactive as a prefab is stored, then activated and initialized as CharacterSpawner does. </summary>
        public static MonsterCharacter SpawnMonster(CharacterNames name, float x)
        {
            GameObject go = Body(name.ToString(), x);
            go.SetActive(false);
            MonsterCharacter monster = go.AddComponent<MonsterCharacter>();
            monster.Name = name;
            AddParts(go);
            go.SetActive(true);
            monster.Initialization();
            return monster;
        }

        /// <summary>
        /// An attack area of the character's prefab: a trigger box in front of the body, switched
        /// on by the attack animation event that names its hitmark.
        /// </summary>
        public static AttackAreaEntity AddAttackArea(TSCharacter owner, HitmarkNames hitmark, Vector2 offset, Vector2 size)
        {
            GameObject go = new GameObject(hitmark.ToString());
            go.transform.SetParent(owner.Attack.transform, false);
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.offset = offset;
            box.size = size;
            AttackAreaEntity area = go.AddComponent<AttackAreaEntity>();
            area.Name = hitmark;
            owner.Attack.Initialization();
            return area;
        }

        /// <summary>
        /// The launch of the character's prefab: an attack named by its hitmark that spawns the
        /// projectile prefab in front of the body.
        /// </summary>
        public static AttackProjectileEntity AddLauncher(TSCharacter owner, HitmarkNames hitmark, GameObject prefab)
        {
            GameObject go = new GameObject(hitmark.ToString());
            go.transform.SetParent(owner.Attack.transform, false);
            go.transform.localPosition = new Vector3(0.5f, 1f, 0f);
            AttackProjectileEntity launcher = go.AddComponent<AttackProjectileEntity>();
            launcher.Name = hitmark;
            launcher.Prefab = prefab;
            owner.Attack.Initialization();
            return launcher;
        }

        /// <summary>
        /// A linear projectile prefab as the editor stores it (an inactive template): a trigger
        /// body whose collider controller hits monsters, a child attack with the hitmark that
        /// deals the damage, and hit feedbacks that play a sound; the references are filled by
        /// the AutoGetComponents helpers as the editor does.
        /// </summary>
        public static GameObject BuildLinearProjectilePrefab(ProjectileNames name, HitmarkNames hitmark, float speed, SoundNames hitSound)
        {
            GameObject go = new GameObject(name.ToString());
            go.SetActive(false);
            Rigidbody2D body = go.AddComponent<Rigidbody2D>();
            body.bodyType = RigidbodyType2D.Kinematic;
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(0.5f, 0.2f);
            ProjectileColliderController collider = go.AddComponent<ProjectileColliderController>();
            collider.TargetLayerMask = GameLayerMasks.Monster;
            LinearProjectile projectile = go.AddComponent<LinearProjectile>();
            projectile.Name = name;
            projectile.Speed = speed;

            GameObject attack = new GameObject(hitmark.ToString());
            attack.transform.SetParent(go.transform, false);
            attack.AddComponent<AttackAreaEntity>().Name = hitmark;

            GameObject feedbacks = new GameObject("#Feedbacks");
            feedbacks.transform.SetParent(go.transform, false);
            GameObject hit = new GameObject("Hit");
            hit.transform.SetParent(feedbacks.transform, false);
            hit.AddComponent<TSAudioFeedback>().Name = hitSound;
            hit.AddComponent<TSFeedbacks>().AutoGetComponents();

            collider.AutoGetComponents();
            projectile.AutoGetComponents();
            return go;
        }

        private static GameObject Body(string name, float x)
        {
            GameObject go = new GameObject(name);
            go.transform.position = new Vector3(x, 0f, 0f);
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(1f, 2f);
            box.offset = new Vector2(0f, 1f);
            Rigidbody2D body = go.AddComponent<Rigidbody2D>();
            body.bodyType = RigidbodyType2D.Kinematic;
            go.AddComponent<TSPhysicsController>();
            return go;
        }

        private static void AddParts(GameObject go)
        {
            GameObject model = new GameObject("Model");
            model.transform.SetParent(go.transform, false);
            model.AddComponent<Animator>();
            if (go.GetComponent<MonsterCharacter>() != null)
            {
                model.AddComponent<MonsterCharacterAnimator>();
            }
            else
            {
                model.AddComponent<PlayerCharacterAnimator>();
            }

            GameObject vital = new GameObject("Vital");
            vital.transform.SetParent(go.transform, false);
            BoxCollider2D hitBox = vital.AddComponent<BoxCollider2D>();
            hitBox.isTrigger = true;
            hitBox.size = new Vector2(1f, 2f);
            hitBox.offset = new Vector2(0f, 1f);
            if (go.GetComponent<MonsterCharacter>() != null)
            {
                vital.AddComponent<Vital>();
            }
            else
            {
                vital.AddComponent<PlayerVital>().AutoSetting();
            }
            vital.AddComponent<Life>();

            go.AddComponent<StatSystem>();
            go.AddComponent<BuffSystem>();
            go.AddComponent<SkillSystem>();
            go.AddComponent<AttackSystem>();
            go.AddComponent<TSCharacterHorizontalMovement>();
        }
    }
}
