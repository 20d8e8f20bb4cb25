/*
 * Fails with index -1 once CharacterManager's monster count reaches MonsterMaxCount, so a cap of 5
 * blocks at five monsters.
 */
namespace ObmeRix.AI
{
	public class AIDecisionMonsterCount : AIDecision
	{
		public int MonsterMaxCount;

		public override void AutoNaming()
		{
		}

		public override bool Decide(out int index)
		{
			if (Singleton<CharacterManager>.Instance.MonsterCount >= MonsterMaxCount)
			{
				index = -1;
				return false;
			}

			return base.Decide(out index);
		}
	}
}
