using System;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	/// <summary>
	/// AIState
	/// </summary>
	[Serializable]
	public class TSAIState
	{
		public string StateName;                        // 상태 이름

		/// <summary>
		/// [필드] 수행 동작 (문자열을 키로 사용하여 주어진 상태에 대해 수행할 작업 목록 저장)
		/// </summary>
		public List<AIAction> Actions;

		public List<TSAITransition> Transitions;


		protected TSAIBrain _brain;

		/// <summary>
		/// 초기화
		/// </summary>
		public virtual void SetBrain(TSAIBrain brain)
		{
			_brain = brain;
		}

		/// <summary>
		/// 상태 변경
		/// </summary>
		public virtual void EnterState()
		{
			Log.Info(LogTags.AI_Action, "{0}, AI 상태 진입. ", StateName);

			// Actions enter before the transition decisions, and they exit in the same order.
			for (int i = 0; i < Actions.Count; i++)
			{
				Actions[i].OnEnterState();
			}

			for (int i = 0; i < Transitions.Count; i++)
			{
				if (Transitions[i].Decision != null)
				{
					Transitions[i].Decision.OnEnterState();
				}
			}
		}

		/// <summary>
		/// 상태 변경
		/// </summary>
		public virtual void ExitState()
		{
			Log.Info(LogTags.AI_Action, "{0}, AI 상태 종료.", StateName);

			for (int i = 0; i < Actions.Count; i++)
			{
				Actions[i].OnExitState();
			}

			for (int i = 0; i < Transitions.Count; i++)
			{
				if (Transitions[i].Decision != null)
				{
					Transitions[i].Decision.OnExitState();
				}
			}
		}

		/// <summary>
		/// Performs actions associated with this state.
		/// </summary>
		public virtual void PerformActions()
		{
			if (Actions.Count == 0)
			{
				return;
			}

			for (int i = 0; i < Actions.Count; i++)
			{
				if (Actions[i] != null)
				{
					Actions[i].PerformAction();
				}
				else
				{
					Log.Error("An action in {0} is null.", _brain.GetHierarchyName());
				}
			}
		}

		/// <summary>
		/// 의사결정 논리를 기반으로 상태로 전환
		/// </summary>
		public virtual void EvaluateTransitions()
		{
			// Transitions are checked in list order, and the first one that switches state ends
			// the loop. A passing decision with an empty TrueState, or a failing one with an empty
			// FalseState, lets checking continue.
			if (Transitions.Count == 0)
			{
				return;
			}

			int stateIndex = -1;

			for (int i = 0; i < Transitions.Count; i++)
			{
				if (Transitions[i].Decision == null)
				{
					continue;
				}

				// 결정에 따라 트루 상태로 전환 해제 및 여러 트루 상태 사용 허용하기
				if (Transitions[i].Decision.Decide(out stateIndex))
				{
					if (!string.IsNullOrEmpty(Transitions[i].TrueState))
					{
						// 다중 사용 시, 그렇지 않을 때
						if (!Transitions[i].UseMultipleTrueState)
						{
							_brain.TransitionToState(Transitions[i].TrueState);
						}
						else
						{
							// 여러 문자열을 쉼표로 구분하고 무작위 또는 의사 결정 순서에 따라 추출하여 해당 상태에 들어갑니다.
							string[] stateNames = Transitions[i].TrueState.Split(char.Parse(","));
							if (stateNames.IsValidArray())
							{
								if (Transitions[i].UseRandomTrueState)
								{
									stateIndex = TSRandomEx.Range(0, stateNames.Length);
									_brain.TransitionToState(stateNames[stateIndex]);
								}
								else
								{
									// With "A,B,C", index 1 enters B. An index of -1 or past the
									// end enters nothing, yet checking still stops.
									if (stateIndex >= 0 && stateNames.Length > stateIndex)
									{
										_brain.TransitionToState(stateNames[stateIndex]);
									}
								}
							}
							else
							{
								_brain.TransitionToState(Transitions[i].TrueState);
							}
						}

						break;
					}
				}
				else
				{
					// 의사 결정의 유형이 메인일 때 실페시 기능을 수행.
					if (Transitions[i].Decision.Type == AIDecision.Types.Main)
					{
						// Group decisions already called OnFailedDecision on their failing subs,
						// so only Main decisions get it here.
						Transitions[i].Decision.OnFailedDecision();
					}

					if (!string.IsNullOrEmpty(Transitions[i].FalseState))
					{
						// 결정이 FALSE인 경우 전환하려는 상태
						_brain.TransitionToState(Transitions[i].FalseState);
						break;
					}
				}
			}
		}
	}
}
