using BeldeRen;
using ObmeRix.Feedbacks;
using ObmeRix.Projectiles;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// What a stage scene and the character prefabs hold for the combat tests: a game on a floor,
    /// characters, and the attack areas, launchers and projectiles the tests give them.
    /// </summary>
    public static class CombatScene
    {
        /// <summary> A new profile in slot 0 playing the MagicSwordman, the GameManager and a floor at y 0. </summary>
        public static void StartGame()
        {
            GameScene.StartGame();
            GameScene.BuildFloor(-100f, 100f);
        }

        /// <summary> The player, built as its prefab is stored, then activated and initialized as the player spawner does. </summary>
        public static PlayerCharacter SpawnPlayer(float x)
        {
            return GameScene.Spawn(GameScene.BuildCharacter<PlayerCharacter>(CharacterNames.MagicSwordman, new Vector3(x, 0f, 0f), new Vector2(1f, 2f)));
        }

        /// <summary> Built inactive as a prefab is stored, then activated and initialized as CharacterSpawner does. </summary>
        public static MonsterCharacter SpawnMonster(CharacterNames name, float x)
        {
            return GameScene.Spawn(GameScene.BuildCharacter<MonsterCharacter>(name, new Vector3(x, 0f, 0f), new Vector2(1f, 2f)));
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
        /// A linear projectile prefab (inactive): a trigger body whose collider controller hits
        /// monsters, a child attack with the hitmark, and hit feedbacks that play a sound.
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
    }
}
