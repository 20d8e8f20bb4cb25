/*
 * Holds settings for each boss phase and moves the boss forward one phase at a time. A step is
 * taken only when PhaseDatas has an entry whose PhaseState is one above the current state. The
 * step raises CurrentPhaseState by one and passes a zero-based phase number to the owner's
 * animator. ContainPhase reports whether a given phase is at or below the current one. Owner is
 * read from the same GameObject in AutoGetComponents.
 */
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	[System.Serializable]
	public class PhaseData
	{
		public BossPhaseStates PhaseState;

		[Tooltip("페이즈 시작시 생명력을 전부 회복할지의 여부를 결정합니다.")] public bool IsResetFullLife;
		[Tooltip("페이즈 시작시 시네머신을 보여주는 것에 대한 여부를 결정합니다.")] public bool StartCinematic = true;
	}

	public class BossCharacterPhase : XBehaviour
	{
		public BossCharacter      Owner;
		public List<PhaseData>    PhaseDatas;
		public BossPhaseStates    CurrentPhaseState = BossPhaseStates.Phase1;

		public override void AutoGetComponents()
		{
			Owner = GetComponent<BossCharacter>();
		}

		public bool ContainPhase(BossPhaseStates bossPhase)
		{
			// The loop compares against the current value, then one less, and so on down to 1. If
			// the current value converts to 3, inputs of 3, 2 and 1 return true, while 0 or
			// anything above 3 returns false. A current value of 0 returns false for every input.
			for (int i = 0; i < CurrentPhaseState.ToInt(); i++)
			{
				if (bossPhase.ToInt() == CurrentPhaseState.ToInt() - i)
				{
					return true;
				}
			}
			return false;
		}

		public PhaseData FindNextPhase(BossPhaseStates currentState)
		{
			// 페이즈에 대한 정보가 있을 경우에만 변경합니다.
			if (PhaseDatas.Count > 0)
			{
				for (int i = 0; i < PhaseDatas.Count; i++)
				{
					// When several entries share the same state, the first one in list order is
					// returned.
					if (PhaseDatas[i].PhaseState == currentState + 1)
					{
						return PhaseDatas[i];
					}
				}
			}

			return null;
		}

		public void NextPhase()
		{
			if (TryNextPhase())
			{
				if (FindNextPhase(CurrentPhaseState) != null)
				{
					// These checks run only after a matching next entry has been found, so an
					// empty list never logs these errors.
					if (CurrentPhaseState == BossPhaseStates.None)
					{
						Log.Error("{0}의 현재 페이즈 정보가 존재하지 않습니다.", StringGetter.GetString(Owner.Name));
						return;
					}

					if (CurrentPhaseState == BossPhaseStates.Phase3)
					{
						Log.Error("{0}현재 마지막 페이즈입니다. 다음으로 넘어갈 수 없습니다.",
								  StringGetter.GetString(Owner.Name));
						return;
					}

					int iCurPhase = CurrentPhaseState.ToInt();
					// Adding one here keeps the new state equal to the PhaseState of the entry
					// that was found.
					CurrentPhaseState = (BossPhaseStates)(iCurPhase + 1);

					// 애니메이션 변경
					SetChangeAnimation(CurrentPhaseState);
					Log.Info(LogTags.Character, "{0}의 페이즈가 변경됩니다. Phase:{1}",
							 StringGetter.GetString(Owner.Name), CurrentPhaseState);
				}
			}
		}

		public bool TryNextPhase()
		{
			// An empty list means the phase can never advance.
			if (PhaseDatas.Count == 0)
			{
				return false;
			}

			if (FindNextPhase(CurrentPhaseState) == null)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// 페이즈 변경시 애니메이션을 변경합니다.
		/// </summary>
		private void SetChangeAnimation(BossPhaseStates bossPhaseState)
		{
			// Subtracting one makes the parameter zero-based, so a phase value of 2 sets the
			// parameter to 1.
			int intStateNumber = bossPhaseState.ToInt() - 1;

			// None은 0이기 때문에 Animation을 세팅해줄 수 없습니다.
			if (bossPhaseState != BossPhaseStates.None)
			{
				Owner.CharacterAnimator.SetPhaseParameter(intStateNumber);
			}
		}
	}
}
