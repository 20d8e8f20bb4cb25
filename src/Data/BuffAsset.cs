/*
 * Wraps a buff definition (BuffAssetData) as a creatable asset, with a set of string fields kept
 * beside it. On load it runs the base load first and then checks the data for settings left unset.
 * It logs an error or warnings naming the asset, logs the buff's stats, and finally hands off to
 * the data's own OnLoadData. None of the checks stops loading.
 */
using System;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// 버프 스크립터블 오브젝트
    /// </summary>
    [CreateAssetMenu(fileName = "Buff", menuName = "ObmeRix/Scriptable/Buff")]
    public class BuffAsset : XScriptableObject
    {
        /// <summary>
        /// Every property, every check and Clone read through Data, so it must be assigned before
        /// load.
        /// </summary>
        public BuffAssetData Data;
        public string TargetString;

        public string ApplicationString;

        public string TypeString;

        public string StateEffectString;

        public string SkillString;

        public string IncompatibleString;

        public string IncompatibleStateEffectString;

        public string HitmarkString;

        public string[] AllowedSkillsString;

        public string[] StatsString;

        public string[] LinkedBuffStatTypesString;

        public string TriggerString;

        public string BuffOnReleaseString;

        public string[] DeactiveBuffsString;

        public string[] DeactiveStateEffects;

        public string SFXNameString;

        public int TID => BitConvert.Enum32ToInt(Data.Name);
        public BuffNames Name => Data.Name;

        public override void OnLoadData()
        {
            base.OnLoadData();

            // An asset still flagged as changing is reported as an error rather than a warning.
            if (Data.IsChangingAsset)
            {
                Log.Error("Asset의 IsChangingAsset 변수가 활성화되어있습니다. {0}", name);
            }

            if (Data.Target == BuffTargets.None)
            {
                Log.Warning(LogTags.Develop, "Buff Asset의 Target 변수가 설정되지 않았습니다. {0}", name);
            }

            if (Data.Application == BuffApplications.None)
            {
                Log.Warning(LogTags.Develop, "Buff Asset의 Application 변수가 설정되지 않았습니다. {0}", name);
            }

            if (Data.Type == BuffTypes.None)
            {
                Log.Warning(LogTags.Develop, "Buff Asset의 Type 변수가 설정되지 않았습니다. {0}", name);
            }

            // A MaxLevel of zero is treated as unset.
            if (Data.MaxLevel == 0)
            {
                Log.Warning(LogTags.Develop, "Buff Asset의 Max Level 변수가 설정되지 않았습니다. {0}", name);
            }

            // StatValues take precedence, and MinStatValues are logged only if StatValues is not a
            // valid array. If neither is valid, no stats are logged.
            if (DataValidator.IsValidArray(Data.StatValues))
            {
                TSStatEx.LogStat(StringGetter.GetString(Name), Data.Stats, Data.StatValues);
            }
            else if (DataValidator.IsValidArray(Data.MinStatValues))
            {
                TSStatEx.LogStat(StringGetter.GetString(Name), Data.Stats, Data.MinStatValues);
            }

            // The data's own load runs last, after all checks.
            Data.OnLoadData();
        }

        public BuffAssetData Clone()
        {
            return Data.Clone();
        }
    }
}
