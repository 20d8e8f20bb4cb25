using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	/// <summary>
	/// 의사결정 AI
	/// </summary>
	public class AIDecision : XBehaviour
	{
		public enum Types
		{
			Main,
			SubGroup,
			Sub
		}

		public string Label;                    // 결정 레이블 (결정이 SubDecisions인 경우 이. 레이블은 모든 결정에 영향을 줌)
		public Types Type;                    // 결정 형식 (메인에는 서브가 없음, 서브 그룹에는 서브 그룹이 있을 수 있음, 서브에는 서브가 없지만 상위 결정에 의해 참조되는 곳)
		public TSCharacter Owner;              // AI 소유 TSCharacter (공유 자원에 대한 액세스 허가)
		public TSAIBrain Brain;               // AI 두뇌
		public AIDecision[] SubDecisions;       // 결정 하위 그룹에 결정을 포함하는 배열
		public ConditionalOperators SubDecisionOperator;        // 결정 하위 그룹의 작업자 조건부 특정 결정을 다른 결정에 바인딩할 수 있습니다.
		public AIDecision RefreshDecision;      // 의사 결정의 하위 그룹이 순회를 완료할 때(AND 또는 OR을 만족함) 새로고침할 의사 결정

		public bool Reverse; // 판단 결과를 뒤집을 것인가?
		public bool UseShowGizmo; // 결정 여부를 나타내는 기즈모 보이기

		public bool DecisionInProgress { get; set; }

		protected List<int> _stateIndexes = new List<int>(); // 세트를 결정하는 상태를 기록하려면 이 옵션을 설정하십시오.

		public override void AutoGetComponents()
		{
			Owner = this.FindFirstParentComponent<TSCharacter>();
			Brain = this.FindFirstParentComponent<TSAIBrain>();

			// SubDecisions에 대한 null 값을 방지
			if (transform.childCount > 0)
			{
				// There is one slot per child, in hierarchy order. With no children the existing
				// array is kept as it is.
				SubDecisions = new AIDecision[transform.childCount];

				for (int i = 0; i < transform.childCount; i++)
				{
					Transform child = transform.GetChild(i);
					SubDecisions[i] = child.GetComponent<AIDecision>();
				}
			}
		}

		/// <summary>
		/// The type comes from the children: with sub-decisions it is SubGroup, otherwise Main.
		/// Children's own SubDecisions must already be filled for their types to come out right.
		/// Leaf children take this Label only when it is non-empty.
		/// </summary>
		public override void AutoSetting()
		{
			// 자식 개체에 의사 결정 요소가 있는 경우 SubGroup으로 유형 설정.
			if (SubDecisions.IsValid())
			{
				Type = Types.SubGroup;

				for (int i = 0; i < SubDecisions.Length; i++)
				{
					if (SubDecisions[i].SubDecisions.IsValid())
					{
						SubDecisions[i].Type = Types.SubGroup;
					}
					else
					{
						SubDecisions[i].Type = Types.Sub;
						if (!string.IsNullOrEmpty(Label))
						{
							SubDecisions[i].Label = Label;
						}
					}
				}
			}
			else
			{
				Type = Types.Main;
			}
		}

		public override void AutoNaming()
		{
		}

		/// <summary>
		/// 초기화
		/// </summary>
		public virtual void Initialization()
		{
		}

		/// <summary>
		/// 상태 변경
		/// </summary>
		public virtual void OnEnterState()
		{
			// Entering cascades down through every nested sub-decision.
			DecisionInProgress = true;

			// 진입 함수 호출 (피드백 수행)
			if (SubDecisions != null)
			{
				for (int i = 0; i < SubDecisions.Length; i++)
				{
					SubDecisions[i].OnEnterState();
				}
			}
		}

		/// <summary>
		/// 상태 변경
		/// </summary>
		public virtual void OnExitState()
		{
			// Exiting cascades down the same way.
			DecisionInProgress = false;

			// 종료 함수 호출 (종료 피드백 수행)
			if (SubDecisions != null)
			{
				for (int i = 0; i < SubDecisions.Length; i++)
				{
					SubDecisions[i].OnExitState();
				}
			}
		}

		/// <summary>
		/// 판단 결과 반환
		/// </summary>
		public virtual bool Decide(out int stateIndex)
		{
			// A decision without sub-decisions always returns true, so derived classes AND their
			// own check with it. stateIndex stays -1 unless the operator is Or.
			stateIndex = -1;
			if (SubDecisions.IsValid())
			{
				// The list is reused on every call, so it must be emptied first.
				_stateIndexes.Clear();

				for (int i = 0; i < SubDecisions.Length; i++)
				{
					// The sub-decision's own index is discarded; only its position in this group
					// is reported.
					if (!SubDecisions[i].Decide(out int subDecisionStateIndex))
					{
						SubDecisions[i].OnFailedDecision();
						if (SubDecisionOperator == ConditionalOperators.And)
						{
							// With And, the first failure returns at once. Later sub-decisions are
							// neither decided nor given OnFailedDecision, and RefreshDecision is
							// not refreshed.
							return false;
						}
					}
					else if (SubDecisionOperator == ConditionalOperators.Or)
					{
						_stateIndexes.Add(i);
					}
				}

				// This is reached only after every sub-decision was evaluated.
				if (RefreshDecision != null)
				{
					RefreshDecision.Refresh();
				}

				// OR을 올바르게 판단할 수 있도록 하는 코드
				if (SubDecisionOperator == ConditionalOperators.Or)
				{
					if (_stateIndexes.Count == 0)
					{
						return false;
					}
					if (_stateIndexes.Count == 1)
					{
						// For example, if only sub 2 passes the index is 2. If subs 0 and 2 pass,
						// one of them is picked at random.
						stateIndex = _stateIndexes[0];
					}
					else if (_stateIndexes.Count > 1)
					{
						stateIndex = _stateIndexes[TSRandomEx.Range(0, _stateIndexes.Count)];
					}
				}
				// When And passes, the result is true with stateIndex still -1.
				return true;
			}

			return true;
		}

		/// <summary>
		/// 판단 실패 시
		/// </summary>
		public virtual void OnFailedDecision()
		{
		}

		/// <summary>
		/// 갱신
		/// </summary>
		public virtual void Refresh()
		{
		}

		protected void LogInfo(string format)
		{
			Log.Info(LogTags.AI_Decision, StringGetter.ConcatStringWithComma(Owner.GetHierarchyName(), this.GetHierarchyName(), format));
		}

		protected void LogWarning(string format)
		{
			Log.Warning(LogTags.AI_Decision, StringGetter.ConcatStringWithComma(Owner.GetHierarchyName(), this.GetHierarchyName(), format));
		}

		protected void LogInfo(string format, params object[] args)
		{
			Log.Info(LogTags.AI_Decision, StringGetter.ConcatStringWithComma(Owner.GetHierarchyName(), this.GetHierarchyName(), format), args);
		}

		protected void LogWarning(string format, params object[] args)
		{
			Log.Warning(LogTags.AI_Decision, StringGetter.ConcatStringWithComma(Owner.GetHierarchyName(), this.GetHierarchyName(), format), args);
		}
	}
}
