/*
 * Drives a skeleton through a three-state brain (Idle, Chase, Attack) that BuildSkeleton builds
 * from the game's own radius detection, move-towards-target action and reach check. The first test
 * moves the player into the detection radius and follows the monster until it swings and its
 * clip's hit event hurts the player. The second kills a chasing monster and checks that its brain
 * shuts down, then kills the player and checks that a new monster takes no target.
 */
using NUnit.Framework;
using BeldeRen;
using ObmeRix.AI;
using UnityEngine;

namespace ObmeRix.Tests
{
    public class MonsterAITests : GameTest
    {
        /// <summary>
        /// A skeleton waits until the player comes within its detection radius, walks up to it
        /// and swings.
        /// </summary>
        [Test]
        public void MonsterDetectsPlayerWalksUpAndAttacks()
        {
            CombatScene.StartGame();
            PlayerCharacter player = MonsterScene.SpawnPlayer(0f);

            MonsterCharacter monster = BuildSkeleton(10f, out TSAIBrain brain);

            // Counts attack casts through the static global event; the callback is unregistered
            // before the asserts so it does not outlive this test.
            int attackCasts = 0;
            GlobalCallback<TSCharacter> onCast = caster => attackCasts++;
            GlobalEvent<TSCharacter>.Register(GlobalEventType.MONSTER_CHARACTER_ATTACK_CAST, onCast);

            GameScene.Spawn(monster);
            Engine.RunFor(1f);

            Assert.AreEqual("Idle", brain.CurrentState.StateName, "the player is 10 away, outside the radius");
            Assert.AreEqual(10f, monster.position.x, 0.01f);

            // At x 5 the player is 5 from the monster, inside the radius of 6, so the next run
            // takes the brain from Idle to Chase.
            player.position = new Vector3(5f, 0f, 0f);
            Engine.RunFor(2f);

            GlobalEvent<TSCharacter>.Unregister(GlobalEventType.MONSTER_CHARACTER_ATTACK_CAST, onCast);
            Assert.AreEqual(player, monster.TargetCharacter);
            Assert.AreEqual("Attack", brain.CurrentState.StateName);
            // The chase ends within 1.6 in x of the player at 5, so the monster stands below 5 +
            // 1.6 = 6.6.
            Assert.Less(monster.position.x, 6.6f, "walked up to the player");
            Assert.IsFalse(monster.IsFacingRight, "faces the player on its left");
            Assert.AreEqual(1, attackCasts, "one swing per entry into the attack state");
            Assert.IsTrue(monster.Animator.GetBool("Attack1"), "the attack trigger is set");

            // The swing's clip fires its hit event; the blow lands on the player in reach.
            float playerLife = player.CurrentLife;
            // Calls the hit event by name as the swing's clip would; the three frames let the blow
            // resolve on the player.
            monster.GetComponentInChildren<CharacterAttackAnimationEvent>().CallAttackAnimationEvent("SkeletonWarriorAttack");
            Engine.Frames(3);
            Assert.Less(player.CurrentLife, playerLife);
        }

        /// <summary>
        /// A monster that dies mid-chase stops thinking and walking, and a dead player in range is
        /// not taken as a target.
        /// </summary>
        [Test]
        public void DeadMonsterStopsThinkingAndDeadPlayerIsIgnored()
        {
            CombatScene.StartGame();
            PlayerCharacter player = MonsterScene.SpawnPlayer(0f);
            MonsterCharacter chaser = BuildSkeleton(5f, out TSAIBrain chaserBrain);
            GameScene.Spawn(chaser);
            // At x 5 the monster already has the player inside its radius of 6, so 0.2 seconds is
            // enough to reach Chase.
            Engine.RunFor(0.2f);
            Assert.AreEqual("Chase", chaserBrain.CurrentState.StateName);

            chaser.MyVital.Life.Suicide();
            // Position taken right after death; over the next 0.5 seconds a working chase would
            // move it.
            float x = chaser.position.x;
            Engine.RunFor(0.5f);
            Assert.IsFalse(chaserBrain.BrainActive);
            Assert.IsNull(chaserBrain.CurrentState);
            Assert.AreEqual(x, chaser.position.x, 0.01f);

            player.MyVital.Life.Suicide();
            // At -3 the dead player is inside the radius of 6, so only its death keeps it from
            // being taken as a target.
            MonsterCharacter watcher = BuildSkeleton(-3f, out TSAIBrain _);
            GameScene.Spawn(watcher);
            Engine.RunFor(0.5f);
            Assert.IsNull(watcher.Target);
            Assert.AreEqual(-3f, watcher.position.x, 0.01f, "no target to walk to");
        }

        /// <summary>
        /// A skeleton whose brain idles until the player is within 6, chases to within reach and
        /// swings its "Attack1".
        /// </summary>
        private static MonsterCharacter BuildSkeleton(float x, out TSAIBrain brain)
        {
            MonsterCharacter monster = MonsterScene.BuildMonster<MonsterCharacter>(CharacterNames.SkeletonWarrior, x, HitmarkNames.SkeletonWarriorAttack);
            MonsterScene.AddTriggers(monster, "Attack1");
            brain = MonsterScene.AddBrain(monster);

            // Idle until a target is within 6 and set as the monster's target, Chase facing it
            // until 1.5 away, Attack once within 1.6 in x. The 1.5 stop lies inside the 1.6 reach,
            // so the chase ends in range.
            AIDecisionDetectTargetRadius detect = MonsterScene.Add<AIDecisionDetectTargetRadius>(brain);
            detect.Radius = 6f;
            detect.SetTargeting = true;
            AIActionMoveTowardsTarget move = MonsterScene.Add<AIActionMoveTowardsTarget>(brain);
            move.MinimumDistance = 1.5f;
            move.UseFaceTarget = true;
            AIDicisionDetectTargetRange inReach = MonsterScene.Add<AIDicisionDetectTargetRange>(brain);
            inReach.MaxXRange = 1.6f;

            MonsterScene.State(brain, "Idle", MonsterScene.Add<TSAIActionDoNothing>(brain), MonsterScene.To(detect, "Chase"));
            MonsterScene.State(brain, "Chase", move, MonsterScene.To(inReach, "Attack"));
            MonsterScene.State(brain, "Attack", MonsterScene.Add<AIActionAttack>(brain));
            return monster;
        }
    }
}
