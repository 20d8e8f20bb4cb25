/*
 * Runs one passive for its owning character: Setup loads the trigger data and either applies it at
 * once or hands itself to a receiver component, which runs the checks and then Execute. Execute
 * waits out an optional delay, and Apply then resolves the apply target, gives buffs, removes the
 * listed buffs, fires the hitmark, pays player rewards and counts the use. The use count blocks
 * further applications once it reaches the limit, until a timer clears it. One-time use is
 * recorded in the selected profile's statistics. Release undoes the owner buffs and destroys the
 * object.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Passive
{
    /// <summary>
    /// One passive of a character at run time. Setup loads the passive's trigger data and attaches
    /// the receiver that listens for its trigger (an Activate trigger applies at once). When the
    /// trigger fires and every check passes, the passive gives its buffs, releases the listed
    /// buffs, fires its hitmark and pays its rewards. The buffs it gave are taken back when the
    /// passive is released.
    /// </summary>
    public class PassiveEntity : XBehaviour
    {
        /// <summary>
        /// Names of buffs this passive put on its own owner, each name once, so that Release can
        /// remove them; buffs given to another target are not recorded.
        /// </summary>
        private readonly List<BuffNames> _appliedBuffs = new List<BuffNames>();
        private PassiveTriggerReceiver _receiver;
        /// <summary>
        /// Timer that clears _applyCount after the limit is reached; it is null while no reset is
        /// pending, and CountApplication uses that to avoid starting a second timer.
        /// </summary>
        private Coroutine _resetApplyCountCoroutine;
        /// <summary>
        /// Passes counted toward TriggerCount in CheckTriggerCheckType; it goes back to 0 on each
        /// success.
        /// </summary>
        private int _triggerCount;
        /// <summary>
        /// Applications since the last reset, compared with ApplyMaxCount.
        /// </summary>
        private int _applyCount;

        public PassiveNames Name { get; private set; }

        public int Level { get; private set; }

        public TSCharacter Owner { get; private set; }

        public PassiveAssetData AssetData { get; private set; }

        public bool IsActive { get; private set; }

        /// <summary>
        /// Read on every access, so it follows whichever profile is selected at that moment and may
        /// be null.
        /// </summary>
        private VProfile ProfileInfo
        {
            get { return GameApp.GetSelectedProfile(); }
        }

        /// <summary>
        /// Spawns the passive's prefab under parent; the passive is a bare component, so it is
        /// built directly when no prefab is found.
        /// </summary>
        public static PassiveEntity Spawn(Transform parent)
        {
            PassiveEntity passive = ResourcesManager.SpawnPassiveEntity(parent);
            if (passive == null)
            {
                GameObject spawned = new GameObject("PassiveEntity");
                spawned.transform.SetParent(parent, false);
                passive = spawned.AddComponent<PassiveEntity>();
            }
            return passive;
        }

        #region Setup

        /// <summary>
        /// False when the passive has no data.
        /// </summary>
        public bool Setup(TSCharacter owner, PassiveNames passiveName, int level)
        {
            Owner = owner;
            Name = passiveName;
            Level = level;
            name = $"PassiveEntity({passiveName})";

            // A null result, or data named None, leaves IsActive false and makes Setup return
            // false.
            AssetData = ScriptableDataManager.FindPassiveTriggerClone(passiveName);
            if (AssetData == null || AssetData.Name == PassiveNames.None)
            {
                LogWarning("패시브 데이터를 찾을 수 없습니다.");
                return false;
            }

            IsActive = true;
            _triggerCount = 0;
            _applyCount = 0;

            LogInfo("패시브를 등록합니다. 트리거: {0}, 레벨: {1}", AssetData.Trigger.ToLogString(), Level);

            // An Activate passive applies here and gets no receiver, so nothing fires it again
            // later.
            if (AssetData.Trigger == PassiveTriggers.Activate)
            {
                Execute();
                return true;
            }

            _receiver = AddReceiver(AssetData.Trigger);
            if (_receiver == null)
            {
                LogWarning("패시브 트리거({0})를 받을 수 없습니다.", AssetData.Trigger.ToLogString());
                // Returning true keeps the passive active even though no receiver will ever fire
                // it.
                return true;
            }

            _receiver.Setup(this);
            return true;
        }

        /// <summary>
        /// Only TakePotion has a receiver here and every other trigger yields null; the component
        /// is added to this passive's own GameObject, so Destroy in Release removes it too.
        /// </summary>
        private PassiveTriggerReceiver AddReceiver(PassiveTriggers trigger)
        {
            switch (trigger)
            {
                case PassiveTriggers.TakePotion:
                    return gameObject.AddComponent<PassiveTriggerTakePotion>();
            }

            return null;
        }

        /// <summary>
        /// Only later chance rolls and buff levels use the new level; nothing already applied is
        /// recomputed here.
        /// </summary>
        public void SetLevel(int level)
        {
            Level = level;
        }

        /// <summary>
        /// Stops listening, takes back the buffs this passive gave and removes the passive.
        /// </summary>
        public void Release()
        {
            // The receiver is dropped first so that no trigger reaches this passive while it is
            // being torn down.
            if (_receiver != null)
            {
                _receiver.Release();
                _receiver = null;
            }

            StopXCoroutine(ref _resetApplyCountCoroutine);

            if (Owner != null && Owner.Buff != null)
            {
                for (int i = 0; i < _appliedBuffs.Count; i++)
                {
                    Owner.Buff.Remove(_appliedBuffs[i]);
                }
            }
            _appliedBuffs.Clear();

            // A delayed Apply still pending checks IsActive and does nothing once this is false.
            IsActive = false;
            Destroy(gameObject);
        }

        #endregion

        #region Check

        /// <summary>
        /// The passive is active, its chance is rolled (TriggerChance plus TriggerChanceByLevel per
        /// level above 1; zero means always), a one-time passive has not been used, and the
        /// application limit does not hold it.
        /// </summary>
        public bool CheckTrigger()
        {
            // A released passive, or a missing or dead owner, never passes.
            if (!IsActive || AssetData == null || Owner == null || !Owner.IsAlive)
            {
                return false;
            }

            // The one-time mark is looked up by the passive's name string in the profile, so once
            // it is set, every entity of this passive under that profile is held.
            if (AssetData.ApplyOneTime && ProfileInfo != null && ProfileInfo.Statistics.OneTimePassives.Contains(Name.ToString()))
            {
                return false;
            }

            // A limit of 0 or less means no limit; with a limit of 3, the fourth check fails until
            // ResetApplyCount sets the count back to 0.
            if (AssetData.ApplyMaxCount > 0 && _applyCount >= AssetData.ApplyMaxCount)
            {
                return false;
            }

            // The level passed to the roll is at least 1. With a chance of 0.3, a roll of 0.25
            // passes and a roll of 0.3 or more fails, unless the cheat setting ignores the chance;
            // a chance of 0 or less skips the roll.
            float chance = AssetData.TriggerChance.GetValueByLevel(AssetData.TriggerChanceByLevel, Mathf.Max(1, Level));
            if (chance > 0f && TSRandomEx.GetFloatValue() >= chance && !Singleton<GameSetting>.Instance.Cheat.IgnorePassiveTriggerChance)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// FullPotion passes while the potion slot is full, EmptyPotion while it is empty. With a
        /// TriggerCount above 1, only every TriggerCount-th pass succeeds.
        /// </summary>
        public bool CheckTriggerCheckType()
        {
            // Any other check type adds no potion condition.
            switch (AssetData.TriggerCheckType)
            {
                case TriggerCheckerTypes.FullPotion:
                    if (ProfileInfo == null || !ProfileInfo.Potion.CheckFullPotion1())
                    {
                        return false;
                    }
                    break;

                case TriggerCheckerTypes.EmptyPotion:
                    if (ProfileInfo == null || ProfileInfo.Potion.Potion1Count > 0)
                    {
                        return false;
                    }
                    break;
            }

            // With a TriggerCount of 3, the first and second passes fail and the third succeeds
            // and resets the counter; a failed potion check returns earlier, so it does not
            // advance the count.
            if (AssetData.TriggerCount > 1)
            {
                _triggerCount += 1;
                if (_triggerCount < AssetData.TriggerCount)
                {
                    return false;
                }
                _triggerCount = 0;
            }

            return true;
        }

        /// <summary>
        /// Checks the condition fields against the condition target (the owner unless it names the
        /// target character): a required skill, required and forbidden buffs and state effects,
        /// and the vital resource comparison. Unset fields pass.
        /// </summary>
        public bool CheckConditions()
        {
            // With a Target condition and no current target, the whole check fails.
            TSCharacter target = FindTarget(AssetData.ConditionTarget);
            if (target == null)
            {
                return false;
            }

            // The skill is looked up on the owner, not on the condition target.
            if (AssetData.ConditionSkill != SkillNames.None && (Owner.Skill == null || !Owner.Skill.CheckLearned(AssetData.ConditionSkill)))
            {
                return false;
            }

            // A target without a buff component skips every buff and state-effect condition, so
            // they pass.
            if (target.Buff != null)
            {
                if (AssetData.ConditionBuff != BuffNames.None)
                {
                    if (!target.Buff.ContainsKey(AssetData.ConditionBuff))
                    {
                        return false;
                    }

                    // A ConditionBuffStack of 2 with one stack fails; a value of 0 only needs the
                    // buff to be present.
                    if (AssetData.ConditionBuffStack > 0 && target.Buff.FindStack(AssetData.ConditionBuff) < AssetData.ConditionBuffStack)
                    {
                        return false;
                    }
                }

                if (AssetData.ConditionStateEffect != StateEffects.None && !target.Buff.ContainsStateEffect(AssetData.ConditionStateEffect))
                {
                    return false;
                }

                if (AssetData.ConditionIgnoreBuff != BuffNames.None && target.Buff.ContainsKey(AssetData.ConditionIgnoreBuff))
                {
                    return false;
                }

                if (AssetData.ConditionIgnoreStateEffect != StateEffects.None && target.Buff.ContainsStateEffect(AssetData.ConditionIgnoreStateEffect))
                {
                    return false;
                }
            }

            // A target without a vital skips the resource comparison.
            if (AssetData.ConditionVitalResource != VitalResourceTypes.None && target.MyVital != null)
            {
                int current = target.MyVital.GetCurrent(AssetData.ConditionVitalResource);
                float compareValue = AssetData.ConditionVitalResourceValue;
                // A positive ratio replaces the fixed value: with a max life of 200 and a ratio of
                // 0.5, the compare value is 100. Life uses MaxLife and every other resource type
                // uses MaxResource.
                if (AssetData.ConditionVitalResourceRatio > 0f)
                {
                    float max = AssetData.ConditionVitalResource == VitalResourceTypes.Life ? target.MyVital.MaxLife : target.MyVital.MaxResource;
                    compareValue = max * AssetData.ConditionVitalResourceRatio;
                }

                if (!InequalityData.Compare(current, AssetData.ConditionVitalResourceOperator, compareValue))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every target type other than Target resolves to the owner; Target returns the owner's
        /// current target, which may be null.
        /// </summary>
        private TSCharacter FindTarget(PassiveTargetTypes targetType)
        {
            switch (targetType)
            {
                case PassiveTargetTypes.Target:
                    return Owner.TargetCharacter;
            }

            return Owner;
        }

        #endregion

        #region Execute

        public void Execute()
        {
            // The checks are not run again after the delay; only Apply's own IsActive and owner
            // guard applies then.
            if (AssetData.ApplyDelayTime > 0f)
            {
                CoroutineNextTimer(AssetData.ApplyDelayTime, Apply);
            }
            else
            {
                Apply();
            }
        }

        private void Apply()
        {
            if (!IsActive || Owner == null)
            {
                return;
            }

            LogInfo("패시브를 적용합니다.");

            // The apply target is resolved on its own, apart from ConditionTarget, so a passive
            // can test one character and affect another.
            TSCharacter target = FindTarget(AssetData.ApplyTarget);

            // Buffs are given before the release list runs, so a buff named in both lists ends up
            // removed in the same application.
            ApplyBuffs(target);
            ReleaseBuffs(target);
            ApplyHitmark();
            EarnRewards();
            // The use is counted even when the target was null and no buff landed.
            CountApplication();
        }

        private void ApplyBuffs(TSCharacter target)
        {
            if (target == null || target.Buff == null || !DataValidator.IsValidArray(AssetData.BuffAssetDatas))
            {
                return;
            }

            // One entry is picked at random instead of applying them all; if the pick is null or
            // invalid, nothing is applied.
            if (AssetData.RendomApplyBuffs)
            {
                int index = TSRandomEx.Range(0, AssetData.BuffAssetDatas.Length);
                ApplyBuff(target, AssetData.BuffAssetDatas[index]);
                return;
            }

            for (int i = 0; i < AssetData.BuffAssetDatas.Length; i++)
            {
                ApplyBuff(target, AssetData.BuffAssetDatas[i]);
            }
        }

        private void ApplyBuff(TSCharacter target, BuffAssetData buffData)
        {
            if (buffData == null || !buffData.IsValid())
            {
                return;
            }

            // The buff is added at the passive's level, at least 1, with the owner as its source.
            target.Buff.Add(buffData.Clone(), Mathf.Max(1, Level), Owner);

            // Only buffs on the owner are recorded, each name once, and they are the only ones
            // Release takes back.
            if (target == Owner && !_appliedBuffs.Contains(buffData.Name))
            {
                _appliedBuffs.Add(buffData.Name);
            }
        }

        private void ReleaseBuffs(TSCharacter target)
        {
            if (target == null || target.Buff == null || AssetData.ReleaseBuffs == null)
            {
                return;
            }

            for (int i = 0; i < AssetData.ReleaseBuffs.Length; i++)
            {
                if (AssetData.ReleaseBuffs[i] != BuffNames.None)
                {
                    target.Buff.Remove(AssetData.ReleaseBuffs[i]);
                }
            }
        }

        private void ApplyHitmark()
        {
            // The hitmark fires from the owner's attack component whatever the apply target is.
            if (AssetData.HitmarkName == HitmarkNames.None || Owner.Attack == null)
            {
                return;
            }

            Owner.Attack.Activate(AssetData.HitmarkName);
        }

        /// <summary>
        /// Rewards need a reward operator; without one the asset load already reported them.
        /// </summary>
        private void EarnRewards()
        {
            // Only a player owner with a reward operator set earns anything.
            if (AssetData.RewardOperator == TSOperatorType.None || !Owner.IsPlayer)
            {
                return;
            }

            if (AssetData.RewardPotions != null)
            {
                for (int i = 0; i < AssetData.RewardPotions.Length; i++)
                {
                    AssetData.RewardPotions[i].Earn();
                }
            }

            if (AssetData.RewardRelics != null)
            {
                for (int i = 0; i < AssetData.RewardRelics.Length; i++)
                {
                    AssetData.RewardRelics[i].Earn();
                }
            }

            if (AssetData.RewardCurrencies != null)
            {
                for (int i = 0; i < AssetData.RewardCurrencies.Length; i++)
                {
                    AssetData.RewardCurrencies[i].Earn();
                }
            }

            // Experience and levels go to the character selected in GameApp, not to Owner
            // directly.
            VCharacter character = GameApp.GetSelectedCharacter();
            if (character != null)
            {
                if (AssetData.RewardExperience > 0)
                {
                    character.AddExperience(AssetData.RewardExperience);
                }

                if (AssetData.RewardLevel > 0)
                {
                    character.LevelUp(AssetData.RewardLevel);
                }
            }
        }

        private void CountApplication()
        {
            // The one-time mark written here is what CheckTrigger reads to block later uses.
            if (Owner.IsPlayer && ProfileInfo != null)
            {
                ProfileInfo.Statistics.AddTrrigerCount(Name);

                if (AssetData.ApplyOneTime && !ProfileInfo.Statistics.OneTimePassives.Contains(Name.ToString()))
                {
                    ProfileInfo.Statistics.OneTimePassives.Add(Name.ToString());
                }
            }

            if (AssetData.ApplyMaxCount > 0)
            {
                _applyCount += 1;
                // Only reaching the limit with no timer pending starts one, and later applications
                // do not restart it. With a limit of 2 and a reset time of 10, the second
                // application starts the timer, and CheckTrigger refuses until it fires.
                if (_applyCount >= AssetData.ApplyMaxCount && _resetApplyCountCoroutine == null)
                {
                    _resetApplyCountCoroutine = CoroutineNextTimer(AssetData.ResetTimeApplyMaxCount, ResetApplyCount);
                }
            }
        }

        /// <summary>
        /// Clearing the handle lets the next time the limit is reached start a new timer.
        /// </summary>
        private void ResetApplyCount()
        {
            _applyCount = 0;
            _resetApplyCountCoroutine = null;
        }

        #endregion

        #region Log

        private void LogInfo(string format, params object[] args)
        {
            // Each message is prefixed with the passive's name.
            Log.Info(LogTags.Passive, StringGetter.ConcatStringWithComma(Name.ToLogString(), format), args);
        }

        private void LogWarning(string format, params object[] args)
        {
            Log.Warning(LogTags.Passive, StringGetter.ConcatStringWithComma(Name.ToLogString(), format), args);
        }

        #endregion
    }
}
