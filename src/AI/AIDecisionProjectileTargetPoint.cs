namespace ObmeRix.AI
{
	/// <summary>
	/// 중점을 캐릭터 위치로 둔 발사체인 경우, 해당 발사체의 공격직전 위치를 타겟 캐릭터 방향으로 설정함
	/// </summary>
	public class AIDecisionProjectileTargetPoint : AIDecision
	{
		public HitmarkNames TargetAttackHitmark;

		public override void AutoNaming()
		{
		}

		// 자식 발사체의 공격 직전 진입 위치를, 타겟의 위치로 설정합니다.
		private void SetTarget()
		{
			// Does nothing without a target or when the hitmark entity is not a projectile. The
			// projectile aims at the target's position at the time of this Refresh.
			if (Owner.Target != null)
			{
				AttackEntity attackEntity = Owner.Attack.FindEntity(TargetAttackHitmark);
				if (attackEntity != null)
				{
					AttackProjectileEntity attackProjectileEntity = attackEntity as AttackProjectileEntity;
					if (attackProjectileEntity != null)
					{
						attackProjectileEntity.AttackEnterTargetPoint = Owner.Target.position;
					}
				}
			}
		}

		public override void Refresh()
		{
			base.Refresh();

			SetTarget();
		}
	}
}
