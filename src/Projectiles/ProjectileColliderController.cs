/*
 * Turns a projectile's 2D trigger contacts into hits, stops, slowdowns or attacks. Each contact is
 * filtered by ignored tags, then tried against the collision, one-way and target masks in that
 * order, so a collider in several masks uses only the first match. A target contact attacks a
 * living vital and registers the collider. When continuous hits are on, a coroutine then attacks
 * every registered collider each interval until the list empties. Initialize opens an optional
 * spawn window that suppresses chosen hit types, and OnDespawn stops all coroutines and clears
 * both lists.
 */
using System.Collections;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.Projectiles
{
	public class ProjectileColliderController : XBehaviour
	{
		//=====================================================================
		// 변수
		//=====================================================================
		public Projectile Owner;
		public ProjectileColliderTypes Type = ProjectileColliderTypes.Hit;
		public LayerMask CollisionLayerMask;
		public LayerMask OnewayLayerMask;
		public LayerMask TargetLayerMask;

		public GameTags[] IgnoreGameTags;
		public bool UseIgnoreHit = false;
		/// <summary>
		/// Length in seconds of the window after Initialize during which IgnoreHitTypes are
		/// suppressed. Zero or less disables the window.
		/// </summary>
		public float TimeToIgnoreHitOnSpawn;
		public ProjectileHitTypes[] IgnoreHitTypes;

		public bool UseOnlyHitTarget = false;
		public bool UseRestTimeOnAttack = false;
		public float RestTimeOnAttack;

		[Tooltip("충돌 이후 충돌체 안에 있는지를 확인하고 간격 시간마다 충돌을 호출합니다.")]
		public bool UseContinuousHit = false;
		public float ContinuousIntervalTime;

		//=====================================================================
		// 오버라이딩
		//=====================================================================
		private readonly List<ProjectileHitTypes> _hitTypesToIgnore = new List<ProjectileHitTypes>();

		/// <summary>
		/// Target colliders that were attacked and are still overlapping; filled only when
		/// UseContinuousHit is on.
		/// </summary>
		private readonly List<Collider2D> _targetColliders = new List<Collider2D>();
		private Coroutine _continuousHitCoroutine;
		private Coroutine _ignoreHitCoroutine;
		private Coroutine _restAttackCoroutine;

		public override void AutoGetComponents()
		{
			// Looks on the same object first, then among parents.
			Owner = GetComponent<Projectile>();
			if (Owner == null)
			{
				Owner = this.FindFirstParentComponent<Projectile>();
			}
		}

		public void Initialize()
		{
			StartIgnoreHit();
		}

		public void OnDespawn()
		{
			_hitTypesToIgnore.Clear();
			StopIgnoreHit();
			StopContinuousHit();
			StopRestOnAttack();
			ClearCollider();
		}

		private void OnTriggerEnter2D(Collider2D collision)
		{
			OnHitCollider(collision);
		}

		private void OnTriggerExit2D(Collider2D collision)
		{
			if (CheckIgnoreTags(collision))
			{
				return;
			}

			// Exits remove a tracked collider only when it is in the target mask and tagged Vital.
			if (CheckTargetLayerMask(collision) && GameTagComparer.CompareTag(collision, GameTags.Vital))
			{
				UnregisterCollider(collision);
			}
		}

		private void OnHitCollider(Collider2D collision)
		{
			if (CheckIgnoreTags(collision))
			{
				return;
			}

			if (CheckCollisionLayerMask(collision))
			{
				if (Type == ProjectileColliderTypes.Hit)
				{
					Owner.Hit();
				}
				else if (Type == ProjectileColliderTypes.Stop)
				{
					Owner.MovementForbidden = true;
				}
				else if (Type == ProjectileColliderTypes.Deceleration)
				{
					Owner.Speed = 0f;
				}
			}
			else if (CheckOnewayLayerMask(collision))
			{
				// One-way layers count only while the projectile moves downward, and only Hit-type
				// colliders react to them.
				if (Type == ProjectileColliderTypes.Hit)
				{
					Owner.Hit();
				}
			}
			else if (CheckTargetLayerMask(collision))
			{
				Vital vital = Singleton<VitalManager>.Instance.FindDamagable(collision);
				if (vital != null)
				{
					if (vital.IsAlive)
					{
						// With UseOnlyHitTarget, any vital other than the projectile's TargetVital
						// is skipped and not registered.
						if (UseOnlyHitTarget && vital != Owner.TargetVital)
						{
							return;
						}

						Attack(vital);
						RegisterCollider(collision);
						StartContinuousHit();
					}
				}
			}
		}

		private bool CheckIgnoreTags(Collider2D collision)
		{
			if (IgnoreGameTags != null && IgnoreGameTags.Length > 0)
			{
				for (int i = 0; i < IgnoreGameTags.Length; ++i)
				{
					if (collision.CompareTag(IgnoreGameTags[i].ToString()))
					{
						return true;
					}
				}
			}

			return false;
		}

		private bool CheckOnewayLayerMask(Collider2D collision)
		{
			if (!_hitTypesToIgnore.Contains(ProjectileHitTypes.Oneway) && collision.IsInMask(OnewayLayerMask) && Owner.Velocity.y < 0f)
			{
				return true;
			}

			return false;
		}

		private bool CheckCollisionLayerMask(Collider2D collision)
		{
			if (!_hitTypesToIgnore.Contains(ProjectileHitTypes.Collision) && collision.IsInMask(CollisionLayerMask))
			{
				return true;
			}

			return false;
		}

		private bool CheckTargetLayerMask(Collider2D collision)
		{
			if (!_hitTypesToIgnore.Contains(ProjectileHitTypes.Target) && collision.IsInMask(TargetLayerMask))
			{
				return true;
			}

			return false;
		}

		private void Attack(Vital targetVital)
		{
			// While a rest timer is running, every attack is skipped, including continuous ones.
			if (_restAttackCoroutine != null)
			{
				return;
			}

			Owner.ActivateAttack(targetVital);
			// Each attack that goes through also uses up one penetration.
			Owner.ReducePenetrationsCount();
			if (UseRestTimeOnAttack)
			{
				StartRestOnAttack();
			}
		}

		private void StartRestOnAttack()
		{
			if (_restAttackCoroutine == null)
			{
				// The rest window lasts until StopRestOnAttack runs on this timer after
				// RestTimeOnAttack seconds.
				_restAttackCoroutine = CoroutineNextTimer(RestTimeOnAttack, StopRestOnAttack);
			}
		}

		private void StopRestOnAttack()
		{
			StopXCoroutine(ref _restAttackCoroutine);
		}

		private void RegisterCollider(Collider2D collider)
		{
			if (UseContinuousHit && !_targetColliders.Contains(collider))
			{
				_targetColliders.Add(collider);
			}
		}

		private void UnregisterCollider(Collider2D collider)
		{
			if (UseContinuousHit && _targetColliders.Contains(collider))
			{
				_targetColliders.Remove(collider);
			}
		}

		private void ClearCollider()
		{
			if (UseContinuousHit)
			{
				_targetColliders.Clear();
			}
		}

		private void StartContinuousHit()
		{
			if (!UseContinuousHit)
			{
				return;
			}

			if (_continuousHitCoroutine == null)
			{
				_continuousHitCoroutine = StartXCoroutine(ProcessContinuousHit());
			}
		}

		private void StopContinuousHit()
		{
			StopXCoroutine(ref _continuousHitCoroutine);
		}

		private IEnumerator ProcessContinuousHit()
		{
			// The wait object is built once, so ContinuousIntervalTime is read only when the loop
			// starts.
			var waitInterval = new WaitForSeconds(ContinuousIntervalTime);

			while (_targetColliders.Count > 0)
			{
				// The first repeat comes one interval after the entry hit: with 0.5, repeats land
				// at 0.5 s, 1.0 s and so on while a collider stays tracked.
				yield return waitInterval;
				{
					Vital vital;
					for (int i = 0; i < _targetColliders.Count; ++i)
					{
						vital = Singleton<VitalManager>.Instance.FindDamagable(_targetColliders[i]);
						if (vital != null && vital.IsAlive)
						{
							Attack(vital);
						}
					}
				}
			}
			// The handle is cleared when the list empties, so the next target contact can start a
			// new loop.
			_continuousHitCoroutine = null;
		}

		private void StartIgnoreHit()
		{
			if (!UseIgnoreHit)
			{
				return;
			}

			if (!DataValidator.IsValidArray(IgnoreHitTypes))
			{
				return;
			}

			if (TimeToIgnoreHitOnSpawn <= 0f)
			{
				return;
			}

			// The ignore list is refilled from IgnoreHitTypes for this spawn only.
			_hitTypesToIgnore.Clear();
			_hitTypesToIgnore.AddRange(IgnoreHitTypes);
			_ignoreHitCoroutine = StartXCoroutine(ProcessIgnoreHit());
		}

		private void StopIgnoreHit()
		{
			StopXCoroutine(ref _ignoreHitCoroutine);
		}

		private IEnumerator ProcessIgnoreHit()
		{
			yield return new WaitForSeconds(TimeToIgnoreHitOnSpawn);
			// After the window, the collider is switched off and back on one physics step later.
			// Targets already overlapping can then get a fresh trigger contact that is no longer
			// ignored.
			_hitTypesToIgnore.Clear();
			Owner.DeactivateCollider();

			yield return new WaitForFixedUpdate();
			Owner.ActivateCollider();
			_ignoreHitCoroutine = null;
		}
	}
}
