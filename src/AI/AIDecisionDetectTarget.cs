/*
 * Base decision that turns either a detected collider or a camp-wide search into the owner's
 * target. Subclasses can store a collider in _detectionCollider and call DetectTarget, which picks
 * a character or vital check from the collider's tag. They can also fill _raycastOrigin and call
 * DetectCharacterWithinRadius, which tests the player, or the nearest monster or ally held by the
 * CharacterManager singleton. A live candidate becomes the owner's target, while a dead or grabbed
 * one resets the target. The radius search also leaves the target position, direction and distance
 * in the protected fields for the caller.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	/// <summary>
	/// 특정 LayerMask에 해당하는 타겟을 탐색하는 AIDecision 클래스.
	/// </summary>
	public class AIDecisionDetectTarget : AIDecision
	{
		/// <summary>
		/// 감지된 목표물의 레이어 마스크입니다.
		/// </summary>
		public LayerMask TargetLayer = TSLayers.Mask.Player;

		/// <summary>
		/// 특정 Camp에 속하는 캐릭터만 인식합니다.
		/// </summary>
		public CharacterCamps DetectCharacterCamp = CharacterCamps.Player;

		/// <summary>
		/// Filled by subclasses before DetectTarget runs; while it is null DetectTarget returns
		/// false.
		/// </summary>
		protected Collider2D _detectionCollider;

		protected TSCharacter _detectedCharacter;
		private NearestCharacterComparer _comparer;

		protected Vector3 _raycastOrigin;
		protected Vector3 _targetPosition;
		protected Vector3 _targetDirection;

		protected float _distanceToTarget = 0f;

		public override void AutoSetting()
		{
			Layer = TSLayers.Detectable;
		}

		protected void Awake()
		{
			// One comparer is created here and reused by every sort, with only its Position
			// changed per search.
			_comparer = new NearestCharacterComparer();
		}

		/// <summary>
		/// 타겟 감지
		/// </summary>
		protected bool DetectTarget()
		{
			if (_detectionCollider != null)
			{
				// The tag decides the branch: a collider tagged Character that fails the character
				// check is never tried as a vital.
				if (_detectionCollider.CompareTag(GameTags.Character))
				{
					if (DetectTargetCharacter())
					{
						return true;
					}
				}
				else if (_detectionCollider.CompareTag(GameTags.Vital) && DetectTargetVital())
				{
					return true;
				}
			}
			return false;
		}

		protected bool DetectTargetCharacter()
		{
			TSCharacter detectionCharacter = _detectionCollider.GetComponentNoAlloc<TSCharacter>();
			if (detectionCharacter != null)
			{
				// DEAD, Grabbed 상태가 아닐 경우에만 타겟 설정.
				if (detectionCharacter.ConditionState.Or(CharacterConditions.Dead, CharacterConditions.Grabbed))
				{
					// A dead or grabbed candidate clears the owner's current target instead of
					// keeping the previous one, and the check reports false.
					Owner.ResetTarget();
				}
				else
				{
					Owner.SetTarget(detectionCharacter);
					return true;
				}
			}
			return false;
		}

		protected bool DetectTargetVital()
		{
			Vital detectVital = _detectionCollider.GetComponentNoAlloc<Vital>();
			if (detectVital != null)
			{
				if (detectVital.IsAlive)
				{
					// The vital's owner becomes the target, not the object that carries the vital.
					Owner.SetTarget(detectVital.Owner);
					return true;
				}
				else
				{
					Owner.ResetTarget();
				}
			}
			return false;
		}

		protected bool DetectTargetCharacter(TSCharacter targetCharacter)
		{
			if (targetCharacter != null)
			{
				// DEAD, Grabbed 상태가 아닐 경우에만 타겟 설정.
				if (targetCharacter.ConditionState.Or(CharacterConditions.Dead, CharacterConditions.Grabbed))
				{
					Owner.ResetTarget();
				}
				else
				{
					Owner.SetTarget(targetCharacter);
					return true;
				}
			}
			return false;
		}


		/// <summary>
		/// 지정된 반경 내 캐릭터 수색
		/// </summary>
		protected TSCharacter DetectCharacterWithinRadius(float Radius)
		{
			if (DetectCharacterCamp == CharacterCamps.Player)
			{
				if (Singleton<CharacterManager>.Instance.Player != null)
				{
					_targetPosition = Singleton<CharacterManager>.Instance.Player.position;
					_targetDirection = _targetPosition - _raycastOrigin;
					_distanceToTarget = Vector3.Distance(_raycastOrigin, _targetPosition);
					// The radius is inclusive: with Radius 3, a player exactly 3 units from the
					// origin is returned.
					if (_distanceToTarget <= Radius)
					{
						return Singleton<CharacterManager>.Instance.Player;
					}
				}
			}
			else if (DetectCharacterCamp == CharacterCamps.Monster)
			{
				if (Singleton<CharacterManager>.Instance.MonsterCount > 0)
				{
					if (Singleton<CharacterManager>.Instance.MonsterCount > 1)
					{
						_comparer.Position = _raycastOrigin;
						// Sorts the shared Monsters list in place by distance from _raycastOrigin
						// so that index 0 is the nearest. Only that nearest monster is tested, so
						// if it lies 4 units away with Radius 3 the method returns null.
						Singleton<CharacterManager>.Instance.Monsters.Sort(_comparer);
					}

					_targetPosition = Singleton<CharacterManager>.Instance.Monsters[0].position;
					_targetDirection = _targetPosition - _raycastOrigin;
					_distanceToTarget = Vector3.Distance(_raycastOrigin, _targetPosition);
					if (_distanceToTarget <= Radius)
					{
						return Singleton<CharacterManager>.Instance.Monsters[0];
					}
				}
			}
			else if (DetectCharacterCamp == CharacterCamps.Ally)
			{
				if (Singleton<CharacterManager>.Instance.AllianceCount > 0)
				{
					if (Singleton<CharacterManager>.Instance.AllianceCount > 1)
					{
						_comparer.Position = _raycastOrigin;
						Singleton<CharacterManager>.Instance.Alliances.Sort(_comparer);
					}

					_targetPosition = Singleton<CharacterManager>.Instance.Alliances[0].position;
					_targetDirection = _targetPosition - _raycastOrigin;
					_distanceToTarget = Vector3.Distance(_raycastOrigin, _targetPosition);
					if (_distanceToTarget <= Radius)
					{
						return Singleton<CharacterManager>.Instance.Alliances[0];
					}
				}
			}

			// Also reached for any camp value other than Player, Monster or Ally.
			return null;
		}
	}
}
