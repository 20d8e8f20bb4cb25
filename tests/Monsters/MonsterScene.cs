using System.Collections.Generic;
using BeldeRen;
using ObmeRix.AI;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// What a stage scene and the character prefabs hold for the monster tests beside the game on
    /// a floor (CombatScene): the HUD canvas with the gauge manager, the player and monsters with
    /// attacks on "#Attacks", and AI brains made of the game's own actions and decisions.
    /// </summary>
    internal static class MonsterScene
    {
        /// <summary>
        /// The UI root with the HUD canvas and the gauge manager, which a boss's vital uses, and the
        /// Notice canvas, where a first boss kill's quest line goes.
        /// </summary>
        public static void BuildUI()
        {
            GameScene.BuildUI(new[] { CanvasOrderNames.HUD, CanvasOrderNames.Notice }, popups: false, gauges: true);
        }

        /// <summary>
        /// The player with its weapon attack, initialized as the player spawner does, holding the
        /// attack power an equipped weapon gives.
        /// </summary>
        public static PlayerCharacter SpawnPlayer(float x, float weaponAttack = 40f)
        {
            PlayerCharacter player = CombatScene.SpawnPlayer(x, HitmarkNames.WeaponAttack1);
            player.Stat.Add(StatNames.PhysicalAttack, weaponAttack);
            return player;
        }

        /// <summary>
        /// The monster's body and parts with its attack, built inactive as a prefab is stored; the
        /// caller adds the brain, then spawns it (GameScene.Spawn).
        /// </summary>
        public static T BuildMonster<T>(CharacterNames name, float x, HitmarkNames attack) where T : MonsterCharacter
        {
            T monster = GameScene.BuildCharacter<T>(name, new Vector3(x, 0f, 0f), new Vector2(1f, 2f));
            GameScene.AddAttack(monster, attack, new Vector2(2f, 2f));
            return monster;
        }

        /// <summary>
        /// The boss core prefab (ItemsScene.BuildMapObjectPrefab, the BossCore table) with its
        /// animator and drop animation event on "Renderer" and its particle.
        /// </summary>
        public static void BuildBossCorePrefab()
        {
            BossCore core = ItemsScene.BuildMapObjectPrefab<BossCore>("BossCore", DropSpawnerNames.BossCore);
            GameObject renderer = core.Renderer.gameObject;
            core.Animator = renderer.AddComponent<Animator>();
            renderer.AddComponent<DropBossAnimationEvent>().BossCore = core;
            core.Particle = GameScene.Child(core.gameObject, "Particle").AddComponent<ParticleEffect2D>();
            core.DropObjectSpawner = core.GetComponentInChildren<TSDropObjectSpawner>(true);
            core.DropDelayTime = 0.5f;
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

        #region Brain

        /// <summary> A "Brain" child of the monster with no states yet. </summary>
        public static TSAIBrain AddBrain(TSCharacter owner)
        {
            TSAIBrain brain = GameScene.Child(owner.gameObject, "Brain").AddComponent<TSAIBrain>();
            brain.Owner = owner;
            return brain;
        }

        /// <summary> An action or decision on its own child of parent, with its owner and brain slots filled. </summary>
        public static T Add<T>(TSAIBrain brain, Component parent = null) where T : Component
        {
            T part = GameScene.Child((parent != null ? parent : brain).gameObject, typeof(T).Name).AddComponent<T>();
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

        #endregion
    }
}
