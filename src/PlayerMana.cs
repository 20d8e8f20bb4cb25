/*
 * Player mana resource that restores its current value from the selected character and honours the
 * resource-cost cheat.
 */
using System;
using BeldeRen;

namespace ObmeRix
{
    [Serializable]
    public class PlayerMana : Mana
    {
        /// <summary>
        /// A nonzero saved CurrentResource is loaded as is. A zero value or no selected character
        /// fills mana to Max instead, and all three paths log at info level.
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
                    Log.Info(LogTags.Vital, "{0}, 캐릭터의 현재 마나를 불러옵니다. {1}/{2}",
                        this.Vital.Owner.Name.ToLogString(),
                        Current.ToString(),
                        Max.ToString());
                }
                else
                {
                    Current = Max;
                    Log.Info(LogTags.Vital, "{0}, 캐릭터의 현재 마나를 불러옵니다. {1}/{2}",
                        this.Vital.Owner.Name.ToLogString(),
                        Current.ToString(),
                        Max.ToString());
                }
            }
            else
            {
                Current = Max;
                Log.Info(LogTags.Vital, "{0}, 캐릭터의 현재 마나를 불러옵니다. {1}/{2}",
                    this.Vital.Owner.Name.ToLogString(),
                    Current.ToString(),
                    Max.ToString());
            }
        }

        /// <summary>
        /// Uses the same cheat bypass as the other player resources. Only value is passed to the
        /// base call, so damageResult does not reach it, and the if/return pair just forwards the
        /// base result.
        /// </summary>
        public override bool UseCurrentValue(int value, DamageResult damageResult = null)
        {
            if (Vital.Owner.IsPlayer && Singleton<ObmeRix.Setting.GameSetting>.Instance.Cheat.NotCostResoure)
            {
                return false;
            }

            if (base.UseCurrentValue(value))
            {
                return true;
            }

            return false;
        }
    }
}
