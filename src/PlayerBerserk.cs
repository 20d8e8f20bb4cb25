/*
 * Player berserk resource that restores its current value from the selected character's saved
 * resource and can skip costs under a cheat setting.
 */
using System;
using BeldeRen;

namespace ObmeRix
{
    [Serializable]
    public class PlayerBerserk : Berserk
    {
        /// <summary>
        /// Loads the saved CurrentResource only when a character is selected and the value is
        /// nonzero. No character or a zero value both leave Current at 0 and log a warning.
        /// </summary>
        public override void LoadCurrentValue()
        {
            var characterInfo = GameApp.GetSelectedCharacter();
            if (characterInfo != null)
            {
                var currentResource = characterInfo.Stat.CurrentResource;
                if (currentResource != 0)
                {
                    Current = currentResource;
                    Log.Info(LogTags.Vital, "{0}, 캐릭터의 현재 광기를 불러옵니다. {1}/{2}",
                        this.Vital.Owner.Name.ToLogString(),
                        Current.ToString(),
                        Max.ToString());
                    return;
                }
            }

            Current = 0;
            Log.Warning(LogTags.Vital, "{0}, 캐릭터의 현재 광기를 불러올 수 없습니다. {1}/{2}",
                this.Vital.Owner.Name.ToLogString(),
                Current.ToString(),
                Max.ToString());
        }

        /// <summary>
        /// While the player's NotCostResoure cheat is on, returns false without calling the base
        /// spend. Otherwise it returns the base result.
        /// </summary>
        public override bool UseCurrentValue(int value, DamageResult damageResult = null)
        {
            if (Vital.Owner.IsPlayer && Singleton<ObmeRix.Setting.GameSetting>.Instance.Cheat.NotCostResoure)
            {
                return false;
            }

            return base.UseCurrentValue(value, damageResult);
        }
    }
}
