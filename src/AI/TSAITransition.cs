using System;
using UnityEngine;

namespace ObmeRix.AI
{
	/// <summary>
	/// TSAITransition
	/// </summary>
	[Serializable]
	public class TSAITransition
	{
		[Tooltip("이 전환의 결정")]
		public AIDecision Decision;

		/// <summary>
		/// When this is on, TrueState is read as a comma-separated list of state names.
		/// </summary>
		[Tooltip("TRUE 상태를 여러 개 사용")]
		public bool UseMultipleTrueState;                          // TRUE 상태를 여러 개 사용

		/// <summary>
		/// This has effect only when UseMultipleTrueState is on. Otherwise the decision's Or index
		/// picks the name.
		/// </summary>
		[Tooltip("결정이 TRUE를 반환하는 경우 상태 무작위 사용")]
		public bool UseRandomTrueState;                            // 결정이 TRUE를 반환하는 경우 상태 무작위 사용

		[Tooltip("결정이 TRUE를 반환하는 경우 전환할 상태")]
		[TextArea(1, 3)]
		public string TrueState;                                   // 결정이 TRUE를 반환하는 경우 전환할 상태

		/// <summary>
		/// When left empty, a failed decision causes no switch and the next transition is checked.
		/// </summary>
		[Tooltip("결정이 FALSE를 반환하는 경우 전환할 상태")]
		[TextArea(1, 3)]
		public string FalseState;                                  // 결정이 FALSE를 반환하는 경우 전환할 상태
	}
}
