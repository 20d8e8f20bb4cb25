using BeldeRen;

namespace ObmeRix.AI
{
	/// <summary>
	/// AI 수행 동작
	/// </summary>
	public abstract class AIAction : XBehaviour
	{
		public string Label;                // 레이블
		public TSCharacter Owner;          // AI 소유 TSCharacter (공유 자원에 대한 액세스 허가)
		public TSAIBrain Brain;           // AI 두뇌


		public bool IgnoreCrwodControl;     // 군중 제어 기능을 무시할지 여부

		public bool UseShowGizmo;           // 동작 수행 여부를 나타내는 기즈모 보이기

		/// <summary>
		/// True from OnEnterState until OnExitState.
		/// </summary>
		public bool ActionInProgress { get; set; }

		public override void AutoGetComponents()
		{
			// Owner must be found whenever IgnoreCrwodControl is set, because entering and exiting
			// write to it.
			Owner = this.FindFirstParentComponent<TSCharacter>();
			Brain = this.FindFirstParentComponent<TSAIBrain>();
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
			ActionInProgress = true;

			// 군중제어기능을 사용하지 않는다면
			if (IgnoreCrwodControl)
			{
				// This is one flag shared by the whole Owner. Each flagged action clears it on
				// exit, whatever other actions still need.
				Owner.IgnoreCrowdControl = true;
			}

			Log.Info(LogTags.AI_Action, "AI가 Action에 진입합니다. Label:{0}, Name:{1}", Label, this.GetHierarchyName());
		}

		/// <summary>
		/// 상태 변경
		/// </summary>
		public virtual void OnExitState()
		{
			ActionInProgress = false;

			// 군중제어기능을 사용하지 않는다면
			if (IgnoreCrwodControl)
			{
				Owner.IgnoreCrowdControl = false;
			}

			Log.Info(LogTags.AI_Action, "AI가 Action에서 퇴장합니다. Label:{0}, Name:{1}", Label, this.GetHierarchyName());
		}

		/// <summary>
		/// 작업 실행
		/// </summary>
		public abstract void PerformAction();

		/// <summary>
		/// 상태 진입 및 종료 시에 피드백 Play를 방지하기 위해 Feedback을 종료시킵니다.
		/// </summary>
		public virtual void StopFeedbacks()
		{
		}
	}
}
