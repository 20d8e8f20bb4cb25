using System.Collections.Generic;
using NUnit.Framework;
using ObmeRix.AI;
using UnityEngine;

namespace ObmeRix.Tests
{
    public class BossPhaseTests : GameTest
    {
        /// <summary>
        /// Longmore fights in phase 1 until the player's blows take its life to half, then its
        /// brain enters the phase-change state, which moves it to phase 2.
        /// </summary>
        [Test]
        public void BossEntersPhaseTwoWhenLifeFallsToHalf()
        {
            CombatScene.StartGame();
            MonsterScene.BuildUI();
            PlayerCharacter player = MonsterScene.SpawnPlayer(0f);

            BossCharacter boss = MonsterScene.BuildMonster<BossCharacter>(CharacterNames.Longmore, 3f, HitmarkNames.LongmoreAttack1);
            BossCharacterPhase phase = boss.gameObject.AddComponent<BossCharacterPhase>();
            phase.PhaseDatas = new List<PhaseData> { new PhaseData { PhaseState = BossPhaseStates.Phase2 } };
            phase.AutoGetComponents();
            boss.AutoGetComponents();
            MonsterScene.AddFloat(boss, "Phase");
            TSAIBrain brain = MonsterScene.AddBrain(boss);

            // Phase 1 leaves for the change when life is at or below 50% while still in phase 1.
            AIDecision halfLifeInPhase1 = MonsterScene.Add<AIDecision>(brain);
            halfLifeInPhase1.SubDecisionOperator = ConditionalOperators.And;
            AIDecisionDecreaseVital halfLife = MonsterScene.Add<AIDecisionDecreaseVital>(brain, halfLifeInPhase1);
            halfLife.ResourceType = VitalResourceTypes.Life;
            halfLife.DecisionVitalRate = 0.5f;
            MonsterScene.Add<AIDicisonPhase>(brain, halfLifeInPhase1).Phase = BossPhaseStates.Phase1;
            halfLifeInPhase1.AutoGetComponents();
            halfLifeInPhase1.AutoSetting();
            AIDicisonPhase inPhase2 = MonsterScene.Add<AIDicisonPhase>(brain);
            inPhase2.Phase = BossPhaseStates.Phase2;

            MonsterScene.State(brain, "Phase1", MonsterScene.Add<TSAIActionDoNothing>(brain), MonsterScene.To(halfLifeInPhase1, "PhaseChange"));
            MonsterScene.State(brain, "PhaseChange", MonsterScene.Add<AIActionPhase>(brain), MonsterScene.To(inPhase2, "Phase2"));
            MonsterScene.State(brain, "Phase2", MonsterScene.Add<TSAIActionDoNothing>(brain));

            GameScene.Spawn(boss);
            Engine.Frames(2);
            Assert.AreEqual(BossPhaseStates.Phase1, phase.CurrentPhaseState);

            // Each blow is followed by a frame of thinking; the phase holds while life is above half.
            for (int i = 0; i < 100 && boss.MyVital.LifeRate > 0.5f; i++)
            {
                Assert.AreEqual("Phase1", brain.CurrentState.StateName);
                GameScene.Strike(player, boss, HitmarkNames.WeaponAttack1);
                Engine.Frames(2);
            }
            Engine.Frames(2);

            Assert.IsTrue(boss.IsAlive);
            Assert.AreEqual(BossPhaseStates.Phase2, phase.CurrentPhaseState);
            Assert.AreEqual("Phase2", brain.CurrentState.StateName);
            Assert.AreEqual(1f, boss.Animator.GetFloat("Phase"), "the animator plays the second phase (value - 1)");
        }
    }
}
