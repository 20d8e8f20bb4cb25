/*
 * Loads the game's data assets from Resources into static tables keyed by their name enums, and
 * answers lookups from those tables for the rest of the program. Load clears everything, reads the
 * two single assets, fills each table through LoadAssets, and only then runs OnLoadData over the
 * table contents. Find turns a missing key into null. The Clone helpers build on Find and pass
 * that null through when an asset is absent. All state is static and shared, so any lookup made
 * before Load or after Clear returns null.
 */
using System;
using System.Collections.Generic;

using ObmeRix.Feedbacks;
using ObmeRix.Stage;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// Holds the game's data assets (ScriptableObjects), loaded once at the start of the
    /// application from the Resources folders below and looked up by their name enums.
    /// A lookup of an asset that was not loaded returns null.
    /// </summary>
    public static class ScriptableDataManager
    {
        #region Resources paths

        /// <summary>
        /// Paths are relative to a Resources folder and carry no file extension, as Resources.Load
        /// expects.
        /// </summary>
        private const string LOG_SETTING_PATH = "Scriptable/LogSetting";
        private const string GAME_DEFINE_PATH = "Scriptable/GameDefine";
        /// <summary>
        /// The folder constants go to Resources.LoadAll, which returns every asset of the requested
        /// type found at that path.
        /// </summary>
        private const string AREA_FOLDER = "Scriptable/Area";
        private const string STAGE_FOLDER = "Scriptable/Stage";
        private const string BUFF_FOLDER = "Scriptable/Buff";
        private const string FORCE_VELOCITY_FOLDER = "Scriptable/ForceVelocity";
        private const string HITMARK_FOLDER = "Scriptable/Hitmark";
        private const string PASSIVE_FOLDER = "Scriptable/Passive";
        private const string SOUND_FOLDER = "Scriptable/Sound";

        #endregion

        #region Assets

        /// <summary>
        /// Null before Load, or when the asset is missing. FindLog and CheckLogWithLoadString
        /// handle null instead of failing.
        /// </summary>
        private static LogSettingAsset _logSetting;
        /// <summary>
        /// Stays null when the asset is missing. Load logs an error but goes on to fill the other
        /// tables.
        /// </summary>
        private static GameDefineAsset _gameDefine;
        /// <summary>
        /// The tables are created once and only cleared afterwards, never replaced.
        /// </summary>
        private static Dictionary<AreaNames, AreaAsset> _areas = new Dictionary<AreaNames, AreaAsset>();
        /// <summary>
        /// Kept in load order, so the stages of an area come back in the order their files load.
        /// </summary>
        private static Dictionary<StageNames, StageAsset> _stages = new Dictionary<StageNames, StageAsset>();
        private static Dictionary<BuffNames, BuffAsset> _buffs = new Dictionary<BuffNames, BuffAsset>();
        private static Dictionary<FVNames, ForceVelocityAsset> _forceVelocities = new Dictionary<FVNames, ForceVelocityAsset>();
        private static Dictionary<HitmarkNames, HitmarkAsset> _hitmarks = new Dictionary<HitmarkNames, HitmarkAsset>();
        private static Dictionary<PassiveNames, PassiveAsset> _passives = new Dictionary<PassiveNames, PassiveAsset>();
        /// <summary>
        /// Keyed by the asset's file name, which is the SoundNames member it plays.
        /// </summary>
        private static Dictionary<SoundNames, SoundAsset> _sounds = new Dictionary<SoundNames, SoundAsset>();

        #endregion

        #region Load

        /// <summary>
        /// The log setting loads first, so the logs of the other assets are already filtered by
        /// it. Every asset gets OnLoadData after all of them are in the tables, so a load step may
        /// look up another asset. Calling Load again starts from empty tables.
        /// </summary>
        public static void Load()
        {
            // Clearing first means a load that finds fewer assets leaves nothing from an earlier
            // Load behind.
            Clear();

            _logSetting = Resources.Load<LogSettingAsset>(LOG_SETTING_PATH);
            // A missing log setting is only a warning, since FindLog then lets every tag print.
            if (_logSetting == null)
            {
                Log.Warning("[ScriptableDataManager] 로그 설정 에셋을 찾을 수 없습니다. {0}", LOG_SETTING_PATH);
            }

            _gameDefine = Resources.Load<GameDefineAsset>(GAME_DEFINE_PATH);
            if (_gameDefine == null)
            {
                Log.Error("[ScriptableDataManager] 게임 정의 에셋을 찾을 수 없습니다. {0}", GAME_DEFINE_PATH);
            }

            // These six tables take their key from the Name field each asset holds, so the file
            // name plays no part in their keys.
            LoadAssets(AREA_FOLDER, _areas, asset => asset.Name);
            LoadAssets(STAGE_FOLDER, _stages, asset => asset.Name);
            LoadAssets(BUFF_FOLDER, _buffs, asset => asset.Name);
            LoadAssets(FORCE_VELOCITY_FOLDER, _forceVelocities, asset => asset.Name);
            LoadAssets(HITMARK_FOLDER, _hitmarks, asset => asset.Name);
            LoadAssets(PASSIVE_FOLDER, _passives, asset => asset.Name);
            // Sounds instead use the Unity object name, converted to SoundNames, so renaming a
            // sound file changes its key.
            LoadAssets(SOUND_FOLDER, _sounds, asset => asset.name.ConvertTo<SoundNames>());

            // OnLoadData runs table by table in this order, areas first and sounds last.
            OnLoadAssets(_areas.Values);
            OnLoadAssets(_stages.Values);
            OnLoadAssets(_buffs.Values);
            OnLoadAssets(_forceVelocities.Values);
            OnLoadAssets(_hitmarks.Values);
            OnLoadAssets(_passives.Values);
            OnLoadAssets(_sounds.Values);

            // The counts are table entries, so assets skipped as duplicates are not included.
            Log.Info(LogTags.ScriptableData, "[ScriptableDataManager] 에셋을 불러왔습니다. 지역:{0}, 스테이지:{1}, 버프:{2}, FV:{3}, 히트마크:{4}, 패시브:{5}, 사운드:{6}",
                _areas.Count, _stages.Count, _buffs.Count, _forceVelocities.Count, _hitmarks.Count, _passives.Count, _sounds.Count);
        }

        /// <summary>
        /// Load calls this itself. After Clear, every lookup returns null and FindLog returns true
        /// until Load runs again.
        /// </summary>
        public static void Clear()
        {
            _logSetting = null;
            _gameDefine = null;
            _areas.Clear();
            _stages.Clear();
            _buffs.Clear();
            _forceVelocities.Clear();
            _hitmarks.Clear();
            _passives.Clear();
            _sounds.Clear();
        }

        /// <summary>
        /// On a repeated key the first asset is kept and the later one is reported.
        /// </summary>
        private static void LoadAssets<TKey, TAsset>(string folder, Dictionary<TKey, TAsset> table, Func<TAsset, TKey> getKey)
            where TAsset : ScriptableObject
        {
            // For a folder with no assets of this type, the array is empty and the loop adds
            // nothing.
            TAsset[] assets = Resources.LoadAll<TAsset>(folder);
            for (int i = 0; i < assets.Length; i++)
            {
                // Example: two buff assets carry the same BuffNames member. The one LoadAll
                // returns first is added; the second hits ContainsKey, is logged with its object
                // name, and is skipped.
                TKey key = getKey(assets[i]);
                if (table.ContainsKey(key))
                {
                    Log.Error("[ScriptableDataManager] 같은 이름의 에셋이 이미 있습니다. {0} ({1})", key, assets[i].name);
                    continue;
                }

                table.Add(key, assets[i]);
            }

            // The count logged is the table size after this folder, that is, the number of
            // distinct keys added.
            Log.Progress(LogTags.ScriptableData, "[ScriptableDataManager] ({0}) 에셋을 불러옵니다. 불러온 에셋의 수: {1}", folder, table.Count);
        }

        /// <summary>
        /// The parameter is typed as ScriptableObject so that each table's value collection can be
        /// passed in through covariance.
        /// </summary>
        private static void OnLoadAssets(IEnumerable<ScriptableObject> assets)
        {
            foreach (ScriptableObject asset in assets)
            {
                // Assets that do not derive from XScriptableObject are skipped without a log.
                XScriptableObject dataAsset = asset as XScriptableObject;
                if (dataAsset != null)
                {
                    dataAsset.OnLoadData();
                }
            }
        }

        /// <summary>
        /// The class constraint lets a missing key come back as null instead of throwing, as the
        /// dictionary indexer would.
        /// </summary>
        private static TAsset Find<TKey, TAsset>(Dictionary<TKey, TAsset> table, TKey key) where TAsset : class
        {
            if (table.TryGetValue(key, out TAsset asset))
            {
                return asset;
            }

            return null;
        }
        #endregion

        #region Setting

        /// <summary>
        /// Without a log setting asset nothing is filtered, so every tag prints.
        /// </summary>
        public static bool FindLog(LogTags tag)
        {
            if (_logSetting == null)
            {
                return true;
            }

            return _logSetting.Find(tag);
        }

        public static bool CheckLogWithLoadString()
        {
            // False when no log setting was loaded.
            return _logSetting != null && _logSetting.LoadString;
        }

        public static LogSettingAsset GetLogSetting()
        {
            // Null before Load, or when the asset was missing.
            return _logSetting;
        }

        public static GameDefineAsset GetGameDefine()
        {
            // Null before Load, or when the asset was missing; callers must check.
            return _gameDefine;
        }
        #endregion

        #region Stage

        public static AreaAsset FindArea(AreaNames areaName)
        {
            return Find(_areas, areaName);
        }

        public static StageAsset FindStage(StageNames stageName)
        {
            return Find(_stages, stageName);
        }

        /// <summary>
        /// Fills data with every loaded stage, replacing entries it already has.
        /// </summary>
        public static void GetAllStages(ref Dictionary<StageNames, StageAssetData> data)
        {
            // The caller's dictionary must already exist. It is not cleared first, so entries it
            // already holds for other keys stay.
            foreach (KeyValuePair<StageNames, StageAsset> pair in _stages)
            {
                data[pair.Key] = pair.Value.Data;
            }
        }

        public static List<StageAssetData> GetStagesInArea(AreaNames areaName)
        {
            // A new list is built on each call. It is empty when no loaded stage belongs to the
            // area.
            List<StageAssetData> stages = new List<StageAssetData>();
            foreach (StageAsset stage in _stages.Values)
            {
                if (stage.Data.Area == areaName)
                {
                    stages.Add(stage.Data);
                }
            }

            return stages;
        }

        /// <summary>
        /// The stage of the area with the lowest Order; among stages of the same Order one that
        /// can open the area (ContainsFirst) wins. None when the area has no stage.
        /// </summary>
        public static StageNames GetFirstStageInArea(AreaNames areaName)
        {
            StageAssetData first = null;
            List<StageAssetData> stages = GetStagesInArea(areaName);
            for (int i = 0; i < stages.Count; i++)
            {
                // Example: stages arrive with Order 2, then Order 1 without ContainsFirst, then
                // Order 1 with ContainsFirst. The first becomes the pick, the second replaces it
                // for its lower Order, and the third replaces that as the tie breaker. On equal
                // Order where both or neither have ContainsFirst, the earlier one stays.
                if (first == null
                    || stages[i].Order < first.Order
                    || (stages[i].Order == first.Order && stages[i].ContainsFirst && !first.ContainsFirst))
                {
                    first = stages[i];
                }
            }

            // Reached only when GetStagesInArea found no stage for the area.
            if (first == null)
            {
                return StageNames.None;
            }

            return first.Name;
        }
        #endregion

        #region Battle

        public static BuffAsset FindBuff(BuffNames buffName)
        {
            return Find(_buffs, buffName);
        }

        public static BuffAssetData FindBuffClone(BuffNames buffName)
        {
            // Going through FindBuff means a missing buff returns null rather than calling Clone
            // on nothing.
            BuffAsset asset = FindBuff(buffName);
            if (asset == null)
            {
                return null;
            }

            // The caller gets the result of Clone, not the loaded asset itself.
            return asset.Clone();
        }

        public static ForceVelocityAsset FindForceVelocity(FVNames forceVelocityName)
        {
            return Find(_forceVelocities, forceVelocityName);
        }

        public static HitmarkAsset FindHitmark(HitmarkNames hitmarkName)
        {
            return Find(_hitmarks, hitmarkName);
        }

        public static HitmarkAssetData FindHitmarkClone(HitmarkNames hitmarkName)
        {
            HitmarkAsset asset = FindHitmark(hitmarkName);
            if (asset == null)
            {
                return null;
            }

            // As with buffs, the caller gets the result of Clone, and an unloaded hitmark gives
            // null.
            return asset.Clone();
        }

        public static PassiveAsset FindPassive(PassiveNames passiveName)
        {
            return Find(_passives, passiveName);
        }

        public static PassiveAssetData FindPassiveTriggerClone(PassiveNames passiveName)
        {
            PassiveAsset asset = FindPassive(passiveName);
            // Null covers two cases: the passive is not loaded, or it has no OnTrigger data.
            if (asset == null || asset.OnTrigger == null)
            {
                return null;
            }

            return asset.OnTrigger.Clone();
        }

        public static PassiveAssetData FindPassiveReverseTriggerClone(PassiveNames passiveName)
        {
            PassiveAsset asset = FindPassive(passiveName);
            // Same checks as FindPassiveTriggerClone, applied to the OnReverseTrigger data.
            if (asset == null || asset.OnReverseTrigger == null)
            {
                return null;
            }

            return asset.OnReverseTrigger.Clone();
        }
        #endregion

        #region Sound

        public static SoundAsset FindSound(SoundNames soundName)
        {
            // The key is the one Load built from the sound asset's file name.
            return Find(_sounds, soundName);
        }
        #endregion
    }
}
