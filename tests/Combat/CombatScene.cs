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

        /// <summary> The player prefab's parts that fighting reaches, initialized as the spawner does. </summary>
        public static PlayerCharacter SpawnPlayer(float x, HitmarkNames attack)
        {
            return Spawn<PlayerCharacter>(CharacterNames.MagicSwordman, x, attack);
        }

        /// <summary> Built inactive as a prefab is stored, then activated and initialized as CharacterSpawner does. </summary>
        public static MonsterCharacter SpawnMonster(CharacterNames name, float x, HitmarkNames attack)
        {
            return Spawn<MonsterCharacter>(name, x, attack);
        }

        /// <summary> The character (GameScene.BuildCharacter) with one attack area in front of its body. </summary>
        private static T Spawn<T>(CharacterNames name, float x, HitmarkNames attack) where T : TSCharacter
        {
            T character = GameScene.BuildCharacter<T>(name, new Vector3(x, 0f, 0f), new Vector2(1f, 2f));
            GameScene.AddAttack(character, attack, new Vector2(3f, 2f));
            return GameScene.Spawn(character);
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
