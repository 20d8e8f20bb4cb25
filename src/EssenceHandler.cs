/*
 * Static helpers for essence effects: a per-essence table of remaining kills, and a stage-clear
 * hook that levels up the FruitOfGrowth skill when the player clears a stage undamaged. The
 * selected character and the player are looked up on every access rather than cached.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix
{
	public static class EssenceHandler
	{
		private static VCharacter _characterInfo
		{
			get { return GameApp.GetSelectedCharacter(); }
		}

		private static PlayerCharacter _playerCharacter
		{
			get { return Singleton<CharacterManager>.Instance.Player; }
		}

		/// <summary>
		/// Remaining kills per essence, starting at 10 on first registration.
		/// </summary>
		private static Dictionary<EssenceNames, int> EssenceInKills = new Dictionary<EssenceNames, int>();
		public static void RegisterEssenceKill(EssenceNames essenceNames)
        {
			// Registering an essence that is already present keeps its current count instead of
			// resetting it to 10.
			if (EssenceInKills.ContainsKey(essenceNames) == false)
			{
				int count = 10;
				EssenceInKills.Add(essenceNames, count);
			}
		}

		public static int GetRemainingKill(EssenceNames essenceNames)
        {
			// Unregistered essences return -1, so callers can tell them apart from a count of
			// zero.
			if (EssenceInKills.TryGetValue(essenceNames, out int value))
            {
				return EssenceInKills[essenceNames];
			}

			return -1;
		}

		public static void ClearEssenceKill()
        {
			EssenceInKills.Clear();
		}

		public static void StageClearProcess()
		{
			// The null checks come first, so the short-circuit stops before Skill or MyVital is
			// dereferenced.
			if (_characterInfo != null && _characterInfo.Skill.Find(SkillNames.FruitOfGrowth) != null && _playerCharacter != null && !_playerCharacter.MyVital.Life.IsDamaged)
			{
				SkillData skillData = JsonDataManager.FindSkillDataClone(SkillNames.FruitOfGrowth);

				if (DataValidator.IsValid(skillData))
				{
					_characterInfo.Skill.LevelUp(skillData, 1);
					Log.Info(LogTags.Item, "스테이지 클리어 이벤트가 작동됩니다. 정수 : {0} , 효과 작동 ", RelicNames.FruitOfGrowth.GetString());
				}
			}
		}

		private static bool IsFullLife()
		{
			if (_playerCharacter.MyVital.Life.Current == _playerCharacter.MyVital.Life.Max)
			{
				return true;
			}

			return false;
		}
	}
}
