using BeldeRen;
using UnityEngine;

namespace ObmeRix
{

	/// <summary>
	/// 앉기
	/// 플레이어가 아래 버튼을 누를 때 캐릭터가 웅크리게 합니다.
	/// 수직 입력(vertical input)이 -Threshold.y보다 낮으면 캐릭터가 웅크린 것으로 간주합니다.
	/// 
	/// 앉기(웅크리기) 상태가 되면:
	/// 콜라이더는 웅크린 크기(CrouchedBoxColliderSize)로 크기가 조절됩니다.
	/// 수평 이동은 동결됩니다.
	/// 웅크리기(ResizeColliderWhenCrouched) ... 웅크리기 상태일 때 CrouchedBoxColliderSize에 따라 콜라이더 크기를 조정할지 여부, 만약 true라면 콜라이더의 크기는 바운딩 박스가 CrouchedBoxColliderSize 크기로 조정됩니다.
	/// </summary>
	public class CharacterCrouch : CharacterAbility
	{
		#region Fields

		public Vector2 CrouchedBoxColliderSize = new Vector2(1f, 1f);
		public bool MoveCameraTarget = true;

		/// <summary>
		/// Applied while crouched and reset to zero on exit.
		/// </summary>
		public Vector3 CameraTargetOffset = new Vector3(0f, -3f, 0f);
		public bool ResizeColliderWhenCrouched;

		// private _variables
		private TSCharacterHorizontalMovement _horizontalMovement;
		private CharacterForceVelocity _forcevelocity;

		private const string ANIMATOR_IS_CROUCHING_PARAMETER_NAME = "IsCrouching";
		private int _crouchingAnimationParameter;
		private bool _isCrouching;

		#endregion

		#region Variable

		public override CharacterAbility.Types Type
		{
			get { return CharacterAbility.Types.Crouch; }
		}

		public override MovementStates[] BlockingMovementStates
		{
			get
			{
				return new MovementStates[]{
					MovementStates.ConsumingPotion,
					MovementStates.Falling,
					MovementStates.Jumping,
					MovementStates.Attack,
					MovementStates.Dashing,
					MovementStates.LadderClimbed,
					MovementStates.LadderClimbing,
					MovementStates.LedgeClimbing,
					MovementStates.LedgeHanging
				};
			}
		}

		private Vector2 Threshold
		{
			// Only y is used here: crouch starts below -0.5 and ends once input rises above -0.5.
			get { return new Vector2(0.9f, 0.5f); }
		}

		#endregion

		#region Unity

		// 초기화
		private void Awake()
		{
			_horizontalMovement = GetComponent<TSCharacterHorizontalMovement>();
			_forcevelocity = GetComponent<CharacterForceVelocity>();
		}

		public override void ProcessAbility()
		{
			base.ProcessAbility();

			// 만약 현재 상태가 웅크린 상태이고, 수직 입력 값이 음수 임계치 값보다 크면 웅크림을 종료합니다.
			if (_isCrouching)
			{
				// Releasing the stick ends the crouch first; otherwise the crouch also ends if
				// another ability has moved the state away from Crouching or Crawling.
				if (_verticalInput > -Threshold.y)
				{
					ExitCrouch();
					return;
				}

				if (!_movement.Or(MovementStates.Crouching, MovementStates.Crawling))
				{
					ExitCrouch();
				}
			}
		}

		#endregion

		#region Input & Access

		protected override void HandleInput()
		{
			// Runs every frame while held, so Crouch is called again each frame.
			if (_verticalInput < -Threshold.y)
			{
				if (TryCrouch())
				{
					Crouch();
				}
			}
		}

		#endregion
		#region Functions

		// 웅크리기 가능한 상태인지 확인합니다.
		private bool TryCrouch()
		{
			if (!AbilityAuthorized)
			{
				return false;
			}

			if (!Controller.State.IsGrounded)
			{
				return false;
			}

			if ((_forcevelocity != null) && _forcevelocity.IsProcessing)
			{
				return false;
			}

			if (_condition.CurrentState != CharacterConditions.Normal)
			{
				return false;
			}

			return true;
		}

		// 캐릭터의 상태를 웅크림 상태로 변경합니다.
		private void Crouch()
		{
			MovementStates currentState = _movement.CurrentState;
			// Start feedback only on entry, not on each repeated frame while held or when coming
			// from crawl.
			if (currentState != MovementStates.Crouching && currentState != MovementStates.Crawling)
			{
				PlayAbilityStartFeedbacks();
			}

			_isCrouching = true;
			if (currentState != MovementStates.Crawling)
			{
				Owner.ChangeMovementState(MovementStates.Crouching);
			}

			// 콜라이더를 변경합니다.
			if (ResizeColliderWhenCrouched)
			{
				ResizeCollider();
			}

			// 수평 방향의 이동속도를 변경합니다. (웅크리면 속도 0)
			if (_horizontalMovement != null)
			{
				_horizontalMovement.MovementSpeed = 0;
				// Leftover force is also cleared, so the character does not slide after crouching.
				Controller.ResetForce();
			}

			// 카메라를 웅크린 상태에 맞게 이동시킵니다.
			if (MoveCameraTarget)
			{
				Owner.SetCameraTargetOffset(CameraTargetOffset);
			}
		}

		// 더는 캐릭터가 숙이지 않을 때 이 함수가 호출
		protected virtual void ExitCrouch()
		{
			if (_horizontalMovement != null)
			{
				_horizontalMovement.ResetHorizontalSpeed();
			}

			if (MoveCameraTarget)
			{
				Owner.SetCameraTargetOffset(Vector3.zero);
			}

			StopStartFeedbacks();
			PlayAbilityStopFeedbacks();
			ResetColliderSize();

			// A state set by another ability (such as ladder climbing) is kept instead of being forced to Idle.
			if (_movement.Or(MovementStates.Crouching, MovementStates.Crawling))
			{
				Owner.ChangeMovementState(MovementStates.Idle);
			}

			// Cleared last so the animator flag stays set until every restore step above has run.
			_isCrouching = false;
		}
		#endregion

		#region Animator

		protected override void InitializeAnimatorParameters()
		{
			Animator animator = Animator;
			if (animator == null) { return; }
			animator.AddAnimatorParameterIfExists(ANIMATOR_IS_CROUCHING_PARAMETER_NAME, out _crouchingAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
		}

		public override void UpdateAnimator()
		{
			Animator animator = Animator;
			if (animator == null) { return; }
			animator.UpdateAnimatorBool(_crouchingAnimationParameter, _isCrouching, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
		}

		#endregion
		#region Collider

		// 콜라이더의 크기를 웅크림 상태에 맞게 변경합니다.
		private void ResizeCollider()
		{
			if (Controller != null)
			{
				Controller.ResizeCollider(CrouchedBoxColliderSize, true);
				// Rays are rebuilt one physics step later, after the resized collider has taken
				// effect.
				CoroutineNextTimer(Time.fixedDeltaTime, RecalculateRays);

				if (Vital != null)
				{
					// The hit area is resized along with the body collider, so both match the
					// crouched size.
					Vital.ResizeCollider(Controller.ColliderOffset, CrouchedBoxColliderSize);
				}
			}
		}

		// 콜라이더의 크기를 기본으로 되돌립니다.
		private void ResetColliderSize()
		{
			if (Controller != null)
			{
				Controller.ResetColliderSize();
				CoroutineNextTimer(Time.fixedDeltaTime, RecalculateRays);

				if (Vital != null)
				{
					Vital.ResizeCollider(Controller.ColliderOffset, Controller.ColliderSize);
				}
			}
		}

		#endregion

		/// <summary>캐릭터의 레이를 다시 계산</summary>
		protected virtual void RecalculateRays()
		{
			Owner.RecalculateRays();
		}

		public override void ResetAbility()
		{
			base.ResetAbility();

			// Exit only in the Normal condition; in any other condition the crouch flag and
			// collider are left as they are.
			if (_condition.CurrentState == CharacterConditions.Normal)
			{
				ExitCrouch();
			}

			if (Animator != null)
			{
				// The animator bool is forced off even when ExitCrouch was skipped.
				Animator.UpdateAnimatorBool(_crouchingAnimationParameter, false, Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
			}
		}
	}
}
