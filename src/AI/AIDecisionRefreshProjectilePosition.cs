/*
 * On every refresh, finds the owner's attack entity for the chosen hitmark. If that entity is a
 * projectile entity whose prefab carries an AreaPointProjectile, its start position is set to the
 * player's ground position or to the player's current position, depending on the projectile's
 * IsGroundedPosition flag.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	/// <summary>
	/// 자식 객체로 가지고 있는 AttackProjectileEntity 컴포넌트를 대상으로 특정 위치를 적용하는 AI 결정 클래스.
	/// 공격 직전에 플레이어의 위치로 발사체의 생성 위치를 갱신합니다.
	/// </summary>
	public class AIDecisionRefreshProjectilePosition : AIDecision
	{
		public HitmarkNames HitmarkNames;
		public string HitmarkNameString;

		public override void AutoNaming()
		{
		}

		private void OnValidate()
		{
			// Unity calls this when inspector values change; it converts the typed
			// HitmarkNameString into the HitmarkNames field.
			TSEnumEx.ConvertTo(ref HitmarkNames, HitmarkNameString, false);
		}

		public override void Refresh()
		{
			base.Refresh();

			AttackEntity attackEntity = Owner.Attack.FindEntity(HitmarkNames);
			if (attackEntity == null)
				return;

			AttackProjectileEntity projectileEntity = attackEntity as AttackProjectileEntity;
			if (projectileEntity == null)
				return;

			Projectiles.AreaPointProjectile projectile = projectileEntity.Prefab.GetComponent<Projectiles.AreaPointProjectile>();
			if (projectile == null)
				return;

			if (projectile.IsGroundedPosition)
			{
				projectileEntity.StartPosition = Singleton<CharacterManager>.Instance.Player.GroundPosition;
			}
			else
			{
				projectileEntity.StartPosition = Singleton<CharacterManager>.Instance.Player.position;
			}

			Log.Info(LogTags.Projectile, "발사체의 생성 위치가 갱신됩니다. : {0}", projectileEntity.StartPosition);
		}
	}
}
