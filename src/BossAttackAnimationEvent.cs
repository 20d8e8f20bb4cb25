/*
 * A boss animation event takes an animation name and finds the first BossAttackAnimationAssign
 * entry with that AnimationName. It picks a hitmark name for a phase and activates that attack on
 * the owner. The boss's current phase is used only when the owner is a BossCharacter and the entry
 * has more than one attack; otherwise Phase1 is used. _ownerCharacter comes from
 * CharacterAttackAnimationEvent.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ObmeRix
{
	public class BossAttackAnimationEvent : CharacterAttackAnimationEvent
    {
        [Tooltip("보스의 패턴이 존재한다면 필수로 넣어놔야하는 리스트입니다.")]
		public List<BossAttackAnimationAssign> BossAttackAnimations;

		public void CallBossAttackAnimationEvent(string attackAnimations)
        {
            string attackHitmarkName = "";

            // Every branch breaks, so only the first matching entry counts. If nothing matches,
            // attackHitmarkName stays "" and Activate is still called with it.
            for (int i = 0; i < BossAttackAnimations.Count; i++)
			{
                if(BossAttackAnimations[i].AnimationName == attackAnimations)
				{
                    if(TryHavePhase())
					{
                        // An entry with a single attack always resolves with Phase1, whatever
                        // phase the boss is in.
                        if(BossAttackAnimations[i].Attacks.Count == 1)
						{
                            attackHitmarkName = BossAttackAnimations[i].FindPhaseByHitmarkNames(BossPhaseStates.Phase1);
                            break;
                        }
                        else
						{
                            var state = GetBossPhase();
                            attackHitmarkName = BossAttackAnimations[i].FindPhaseByHitmarkNames(state);
                            break;
                        }
                    }
                    else
					{
                        attackHitmarkName = BossAttackAnimations[i].FindPhaseByHitmarkNames(BossPhaseStates.Phase1);
                        break;
                    }
                }
			}
            _ownerCharacter.Attack.Activate(attackHitmarkName);
        }

        /// <summary>
        /// Returns Phase1 when there is no owner or the owner is not a BossCharacter.
        /// </summary>
        BossPhaseStates GetBossPhase()
		{
            if(_ownerCharacter != null)
			{
                BossCharacter myBoss = _ownerCharacter as BossCharacter;
                if(myBoss != null)
				{
                    return myBoss.Phase.CurrentPhaseState;
                }
            }
            return BossPhaseStates.Phase1;
        }

        /// <summary>
        /// True only when the owner exists and casts to BossCharacter.
        /// </summary>
        bool TryHavePhase()
		{
            if(_ownerCharacter != null && _ownerCharacter as BossCharacter != null)
			{
                return true;
            }
            return false;
        }
    }
}
