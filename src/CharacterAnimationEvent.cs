/*
 * General animation events drive the parent TSCharacter found in Awake. They switch
 * monster-collision attack entities together with invulnerability, toggle gravity, resize the hit
 * collider, face or turn toward the target, and move position groups onto the target. The
 * collision entities are looked up from three hitmark names on first use and cached in
 * _monsterCollisions. Most methods use _ownerCharacter without a null check, so Awake must have
 * found an owner.
 */
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class CharacterAnimationEvent : MonoBehaviour
	{
		protected TSCharacter _ownerCharacter;
		/// <summary>
		/// Filled by SetupMonsterCollisions with only the entities the owner's Attack actually
		/// returned.
		/// </summary>
		private List<AttackEntity> _monsterCollisions = new List<AttackEntity>();

		/// <summary>
		/// 몬스터와 충돌 이벤트를 비활성화 합니다.
		/// </summary>
		public void CallDeactiveCollider()
		{
			// Switching monster collision off goes with becoming invulnerable; CallActiveCollider
			// reverses both.
			CallDeativateCollisionWithMonster();
			CallInvincibleAnimationEvent();
		}

		/// <summary>
		/// 몬스터와 충돌 이벤트를 활성화 합니다.
		/// </summary>
		public void CallActiveCollider()
		{
			CallActivateCollisionWithMonster();
			CallUnInvincibleAnimationEvent();
		}

		/// <summary>
		/// 몬스터와 충돌 이벤트를 활성화 합니다.
		/// </summary>
		public void CallActivateCollisionWithMonster()
		{
			SetupMonsterCollisions();
			if (_monsterCollisions.IsValid())
			{
				for (int i = 0; i < _monsterCollisions.Count; i++)
				{
					_monsterCollisions[i].Activate();
				}
			}
		}

		/// <summary>
		/// 몬스터와 충돌 이벤트를 비활성화 합니다.
		/// </summary>
		public void CallDeativateCollisionWithMonster()
		{
			SetupMonsterCollisions();
			if (_monsterCollisions.IsValid())
			{
				for (int i = 0; i < _monsterCollisions.Count; i++)
				{
					_monsterCollisions[i].Deactivate();
				}
			}
		}

		private void SetupMonsterCollisions()
		{
			// The lookup is skipped once the list passes IsValid, so the entities are found once
			// and then reused.
			if (!_monsterCollisions.IsValid())
			{
				HitmarkNames[] names = {
					HitmarkNames.WeakCollisionWithMonster,
					HitmarkNames.NormalCollisionWithMonster,
					HitmarkNames.StrongcollisionWithMonster };
				for (int i = 0; i < names.Length; ++i)
				{
					AttackEntity attack = _ownerCharacter.Attack.FindEntity(names[i]);
					if (attack != null)
					{
						_monsterCollisions.Add(attack);
					}
				}
			}
		}

		// 초기화
		protected void Awake()
		{
			_ownerCharacter = BeldeRen.TSComponentEx.FindFirstParentComponent<TSCharacter>(this);
		}

		public void CallInvincibleAnimationEvent()
		{
			_ownerCharacter.MyVital.Life.Invulnerable = true;
		}

		public void CallUnInvincibleAnimationEvent()
		{
			_ownerCharacter.MyVital.Life.Invulnerable = false;
		}

		public void CallDeactivateGravity()
		{
			_ownerCharacter.Controller.GravityActive(false);
		}

		public void CallActivateGravity()
		{
			_ownerCharacter.Controller.GravityActive(true);
		}

		public void CallChangeHitColliderSize(string typeString)
		{
			_ownerCharacter.MyVital.ResizeCollider(typeString);
		}

		public void CallFaceTargetAnimationEvent()
		{
			_ownerCharacter.FaceToTarget();
		}

		public void CallCompelFaceTarget()
		{
			if (_ownerCharacter.TargetCharacter != null)
			{
				_ownerCharacter.CompelFaceTarget();
			}
		}

		public void CallTurnAnimationEvent()
		{
			// Both branches call the same PlayTurnAnimation, so the facing direction does not
			// change what is called here.
			if (_ownerCharacter.IsFacingRight)
			{
				// 캐릭터가 오른쪽보고잇음.(왼쪽으로 턴)
				_ownerCharacter.CharacterAnimator.PlayTurnAnimation();
			}
			else
			{
				// 캐릭터가 왼쪽보고잇음. (오른쪽으로 턴)
				_ownerCharacter.CharacterAnimator.PlayTurnAnimation();
			}
		}

		/// <summary>
		/// PositionGroup에 타겟의 위치를 저장합니다. 
		/// <br/> 이때, 채워져있는 HitmarkName으로 검색합니다.
		/// <br/> 없으면 FVName으로 검색합니다.
		/// </summary>
		/// <param name="positionName"></param>
		public void CallPositionGroupTargetPoint(string positionName)
		{
			// Without a target there is no position to store.
			if (_ownerCharacter.Target == null)
			{
				return;
			}

			PositionGroup group = null;
			// positionName is tried as HitmarkNames, then FVNames, then BlinkNames. The first type
			// that parses to a value other than None and has an existing group receives the target
			// position. For example, a name that parses only as FVNames goes past the first block.
			// If nothing matches, nothing happens.
			HitmarkNames hitmarkName = BeldeRen.TSEnumEx.ConvertTo<HitmarkNames>(positionName);
			if (hitmarkName != HitmarkNames.None)
			{
				group = Singleton<PositionGroupManager>.Instance.Find(hitmarkName);
				if (group != null)
				{
					group.RefreshChildPoint(_ownerCharacter.Target.position);
					return;
				}
			}

			FVNames fvName = BeldeRen.TSEnumEx.ConvertTo<FVNames>(positionName);
			if (fvName != FVNames.None)
			{
				group = Singleton<PositionGroupManager>.Instance.Find(fvName);
				if (group != null)
				{
					group.RefreshChildPoint(_ownerCharacter.Target.position);
					return;
				}
			}

			BlinkNames blinkName = BeldeRen.TSEnumEx.ConvertTo<BlinkNames>(positionName);
			if (blinkName != BlinkNames.None)
			{
				group = Singleton<PositionGroupManager>.Instance.Find(blinkName);
				if (group != null)
				{
					group.RefreshChildPoint(_ownerCharacter.Target.position);
					return;
				}
			}
		}
	}
}
