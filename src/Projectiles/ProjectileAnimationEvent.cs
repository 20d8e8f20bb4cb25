/*
 * Forwards calls from this object to the Projectile returned by FindFirstParentComponent, so timed
 * hooks can trigger attacks, summoning, despawning, layer changes, rotation resets and collider
 * toggles on it. OwnerProjectile is set only in AutoGetComponents. Until that runs, or if no
 * Projectile is found, every forwarding call does nothing.
 */
using BeldeRen;
using UnityEngine;

#pragma warning disable 0618

namespace ObmeRix.Projectiles
{
	public class ProjectileAnimationEvent : XBehaviour
	{
		public Projectile OwnerProjectile;

		public override void AutoGetComponents()
		{
			OwnerProjectile = this.FindFirstParentComponent<Projectile>();
		}

		public void CallAttackAnimationEvent()
		{
			if (OwnerProjectile != null)
			{
				OwnerProjectile.ActivateAttackAll();
			}
		}

		public void CallAttackAnimationEventByStack()
		{
			if (OwnerProjectile != null)
			{
				OwnerProjectile.ActivateAttackByStack();
			}
		}

		/// <summary>
		/// The name is passed unchanged to ActivateAttack. This is the only entry point that lets
		/// the caller choose which hitmark fires.
		/// </summary>
		public void CallAttackAnimationEventString(string hitmarkNameStirng)
		{
			if (OwnerProjectile != null)
			{
				OwnerProjectile.ActivateAttack(hitmarkNameStirng);
			}
		}

		public void CallSummonAnimationEvent()
		{
			if (OwnerProjectile != null)
			{
				OwnerProjectile.SpawnCharacter();
			}
		}

		public void CallDespawnAnimationEvent()
		{
			if (OwnerProjectile != null)
			{
				OwnerProjectile.Despawn();
			}
		}

		public void CallChangeLayerAnimationEvent()
		{
			if (OwnerProjectile != null)
			{
				// The layer is fixed to SortingLayerNames.Projectile, so no other layer can be
				// chosen here.
				OwnerProjectile.SetSortingLayer(SortingLayerNames.Projectile);
			}
		}

		public void CallResetRotation()
		{
			if (OwnerProjectile != null)
			{
				OwnerProjectile.ResetRotation();
			}
		}

		public void CallProjectileColliderEnable()
		{
			if (OwnerProjectile != null)
			{
				OwnerProjectile.ActivateCollider();
			}
		}

		public void CallProjectileColliderDisable()
		{
			if (OwnerProjectile != null)
			{
				OwnerProjectile.DeactivateCollider();
			}
		}
	}
}
