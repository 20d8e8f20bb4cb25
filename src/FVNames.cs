namespace ObmeRix {
	/// <summary>
	/// Forced-movement moves for the player and monsters, one name each.
	/// </summary>
	public enum FVNames {
		/// <summary>
		/// None is 0 and the default. Each later member counts up by one from it, so PlayerDamage
		/// is 1 and PlayerPowerfulDamage is 2. Adding or removing a member anywhere but the end
		/// renumbers every member after it.
		/// </summary>
		None = 0,
		PlayerDamage,
		PlayerPowerfulDamage,
		PlayerMoveToDestination,
		PlayerMoveToDestination1,
		PlayerMoveToDestination2,
		PlayerMoveToDestination3,
		WeaponAttack,
		WeaponAttack3,
		Shedding, // 껍데기 벗기기
		LeapSlash, // 도약 베기
		FrostSlash, // 서리 베기
		FrostSlash3, // 서리 베기 3
		LightningRush, // 번개 돌진
		SwirlSlash, // 소용돌이 베기
		Dash, // 대시
		HardBlow, // 거친 충격
		FranticChain, // 무자비한 연쇄
		AssaultThrust, // 강습 찌르기
		AssaultThrust_Damage, // 강습 찌르기, 피해
		AssaultThrust_Airborne, // 강습 찌르기, 공중
		RushOfOppression, // 억압의 쇄도
		RuptureDip1, // 꼬리 내려찍기 1
		RuptureDip2, // 꼬리 내려찍기 2
		RuptureDip1Damage, // 꼬리 내려찍기 1, 피해
		RuptureDip2Damage, // 꼬리 내려찍기 2, 피해
		MonsterDamage,
		FlyingMonsterDamage,
		SkeletonWarriorAttack, // 해골 전사
		SkeletonSpearmanAttack, // 해골 창병
		WolfDashAttack, // 늑대돌진
		VineHarvesterAttack, // 넝쿨수확자
		VineHalberdAttack, // 넝쿨도끼수확자
		VineAssassinAttack, // 넝쿨암살자
		FallenKnightAttack, // 타락기사
		ScourgeDashAttack, // 재앙돌진
		CrimsonLeechesDashAttack, // 진홍거머리돌진
		TormentorSmashAttack, // 고통주는자내려찍기
		VargasAttack1, // 바르가스
		VargasAttack4, // 바르가스
		ConvictWraithDash, // 죄수망령돌진
		WanderingWraithAttack, // 떠도는망령
		WanderingWraithKnockback, // 떠도는망령넉백
		BuchaluJump, // 부찰루점프
		BuchaluDash, // 부찰루대쉬
		ThunderBatKnockback, // 천둥박쥐넉백
		ExecutionerAttack, // 처형인검기
		ExecutionerAttackKnockback, // 처형인검기넉백
		ExecutionerSkill,
		ExecutionerSkillKnockback,
		VandeviusDash,
		VandeviusBackDash,
		VandeviusDashSlash,
		VandeviusLeapingSlash,
		Vandevius2LeapingStab,
		RavenWraithDashAttack,
		PlateauSkeletonWarriorAttack1,
		PlateauSkeletonWarriorAttack2,
		PlateauSkeletonSpearmanAttack,
		MorrDash,
		MorrBackDash,
		MorrDashAttack,
		MorrDashAttack2,
		SlaughterZombieAttack,
		PoisonJarOldWomanJump1,
		PoisonJarOldWomanJump2,
		PoisonJarOldWomanAttackJump,
		UndertakerWightRunAway, // 장의사망령도망치기
		Rilmozog_Attack1, // 릴모죠그공격1
		Rilmozog_Attack2, // 릴모죠그공격2
		Rilmozog_Attack3, // 릴모죠그공격3
		Rilmozog_Attack4, // 릴모죠그공격4
		Rilmozog_Attack5, // 릴모죠그공격5
		Rilmozog_Attack6_1, // 릴모죠그공격6
		Rilmozog_Attack6_2, // 릴모죠그공격6_2
		Rilmozog_Attack6_3, // 릴모죠그공격6_3
		DesertEvilKnockback, // 사막악귀넉백
		/// <summary>
		/// Add new members below this one so existing numbers stay the same.
		/// </summary>
		RahmanDashAttack, // 라흐만돌진공격
	}
}
