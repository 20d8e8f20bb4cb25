/*
 * Player energy resource that restores its current value from the selected character and honours
 * the resource-cost cheat.
 */
using BeldeRen;

namespace ObmeRix
{
    public class PlayerEnergy : Energy
    {
        /// <summary>
        /// A nonzero saved CurrentResource is loaded as is. A missing character or a zero value
        /// sets Current to 0 and logs a warning, so a saved zero looks the same as missing data.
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
                    Log.Info(LogTags.Vital, "{0}, 캐릭터의 현재 자원을 불러옵니다. {1}/{2}",
                        this.Vital.Owner.Name.ToLogString(),
                        Current.ToString(),
                        Max.ToString());
                    return;
                }
            }

            Current = 0;
            Log.Warning(LogTags.Vital, "{0}, 캐릭터의 현재 자원을 불러올 수 없습니다. {1}/{2}",
                this.Vital.Owner.Name.ToLogString(),
                Current.ToString(),
                Max.ToString());
        }

        /// <summary>
        /// With the NotCostResoure cheat on for the player, returns false and skips the base spend.
        /// Otherwise it defers to the base.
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
