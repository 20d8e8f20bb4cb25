/*
 * A character's skill at run time: Setup binds the owner, data and base level, and RefreshLevel
 * derives the working level, then spawns or releases the skill's passives. Callers check
 * TryActivate before Activate, because Activate checks only for nulls before it pays the cost,
 * spends a charge, applies buffs and fires a hitmark. Charges live in _count. The first spent
 * charge starts the single ProcessCooldown coroutine, which brings charges back one per cooldown
 * until they are full. While the owner is the player, the HUD methods mirror that state on the
 * skill's key. _castOrder walks through multiple hitmarks and falls back to the first one after
 * DropOrderWaitTime.
 */
using System.Collections;
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Passive;
using ObmeRix.Projectiles;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// A skill of a character at run time. Its level is the learned level plus the owner's skill
    /// level stats; level 0 means not learned. A skill has MaxCount charges (at least one): a cast
    /// spends one and each cooldown brings one back, so the skill is on cooldown only while no
    /// charge is left. A cast pays the resource cost, applies the skill's buffs to the owner and,
    /// for skills whose hitmarks fire on cast, activates the next hitmark in the skill's order.
    /// The skill's passives run while it is learned.
    /// </summary>
    public class SkillEntity : Skill
    {
        /// <summary>
        /// After a cast leaves the order partway through, _castOrder drops back to 0 once this many
        /// seconds pass with no further cast.
        /// </summary>
        [Tooltip("연속 시전 순서가 처음으로 돌아가기까지 기다리는 시간입니다.")]
        public float DropOrderWaitTime = 1f;

        /// <summary>
        /// There is at most one entry per passive name. AddPassives updates the level of an
        /// existing entry instead of spawning a second one.
        /// </summary>
        private readonly List<PassiveEntity> _passives = new List<PassiveEntity>();
        /// <summary>
        /// Handle of the one running ProcessCooldown, or null when none runs. UseCount checks it so
        /// that two cooldown loops never run at once.
        /// </summary>
        private Coroutine _cooldownCoroutine;
        private Coroutine _dropOrderCoroutine;
        /// <summary>
        /// Charges left, kept between 0 and MaxCount.
        /// </summary>
        private int _count;
        /// <summary>
        /// Index of the hitmark the next cast fires.
        /// </summary>
        private int _castOrder;

        public TSCharacter Owner { get; private set; }

        public SkillData Data { get; private set; }

        /// <summary>
        /// The learned level, before the owner's skill level stats.
        /// </summary>
        public int BaseLevel { get; private set; }

        public SkillUseTypes Use
        {
            get { return Data != null ? Data.Use : SkillUseTypes.None; }
        }

        public int MaxCount
        {
            // A data MaxCount of 0 or less still gives one charge.
            get { return Data != null ? Mathf.Max(1, Data.MaxCount) : 1; }
        }

        public bool IsCooldown
        {
            // With MaxCount 3 and one charge left, the skill is not on cooldown, although a
            // cooldown is running to refill the other charges.
            get { return _count <= 0; }
        }

        /// <summary>
        /// Seconds left until the next charge comes back; zero when no cooldown runs.
        /// </summary>
        public float RemainingCooldownTime { get; private set; }

        public float CooldownTime { get; private set; }

        private bool IsPlayerSkill
        {
            get { return Owner != null && Owner.IsPlayer; }
        }

        #region Setup

        public void Setup(TSCharacter owner, SkillData data, int baseLevel)
        {
            Owner = owner;
            Data = data;
            Name = data.Name;
            name = $"SkillEntity({data.Name})";

            // Setup refills the charges and resets the order, but it does not stop running
            // coroutines, which Deactivate does.
            _count = MaxCount;
            _castOrder = 0;
            // This comes last because RefreshLevel reads Owner and Name, which are set above.
            SetBaseLevel(baseLevel);
        }

        public void SetBaseLevel(int baseLevel)
        {
            // A negative base level is stored as 0, meaning not learned.
            BaseLevel = Mathf.Max(0, baseLevel);
            RefreshLevel();
        }

        /// <summary>
        /// A learned skill gains AddAllSkillLevel, and AddAssignSkillLevel while the player has it
        /// on a key.
        /// </summary>
        public void RefreshLevel()
        {
            int prevLevel = Level;

            // An unlearned skill stays at 0 whatever the stats are. Without an owner or stats, the
            // base level is used as it is.
            if (BaseLevel <= 0 || Owner == null || Owner.Stat == null)
            {
                Level = BaseLevel;
            }
            else
            {
                // For example, BaseLevel 2 plus AddAllSkillLevel 1, with the skill on a key and
                // AddAssignSkillLevel 2, gives level 5.
                int level = BaseLevel + Owner.Stat.FindValueToInt(StatNames.AddAllSkillLevel);
                if (IsPlayerSkill && GameApp.GetSelectedCharacter() != null && GameApp.GetSelectedCharacter().Skill.CheckAssigned(Name))
                {
                    level += Owner.Stat.FindValueToInt(StatNames.AddAssignSkillLevel);
                }
                // Stats cannot unlearn a learned skill: BaseLevel 1 with AddAllSkillLevel -3 gives
                // -2, which is raised to 1.
                Level = Mathf.Max(1, level);
            }

            if (prevLevel != Level)
            {
                LogInfo("기술 레벨을 갱신합니다. {0} → {1}", prevLevel, Level);
            }

            // This runs on every refresh, not only when the level changes, so the passives follow
            // the current level.
            if (Level > 0)
            {
                AddPassives();
            }
            else
            {
                RemovePassives();
            }
        }

        public void ResetLevel()
        {
            SetBaseLevel(0);
        }

        #endregion

        #region Cast

        /// <summary>
        /// The skill can be cast: learned, a charge left, the resource paid, and the owner alive.
        /// </summary>
        public bool TryActivate(bool ignoreLog)
        {
            // The checks run in this order, so the log names the first reason that fails. A dead
            // owner fails without a log.
            if (Data == null || Level <= 0)
            {
                if (!ignoreLog) LogInfo("배우지 않은 기술입니다.");
                return false;
            }

            if (Owner == null || !Owner.IsAlive)
            {
                return false;
            }

            if (IsCooldown)
            {
                if (!ignoreLog) LogInfo("재사용 대기 중입니다. {0}", RemainingCooldownTime);
                return false;
            }

            if (!CheckResourceCost())
            {
                if (!ignoreLog) LogInfo("자원이 부족합니다. {0}", GetResourceCost());
                return false;
            }

            return true;
        }

        public void Activate()
        {
            if (Data == null || Owner == null)
            {
                return;
            }

            // The cost is paid before the charge is spent and before the buffs, and both the cost
            // and the buffs read the current Level.
            UseResource();
            UseCount();
            ApplyBuffs();
            ActivateHitmark();

            LogInfo("기술을 사용합니다. 레벨: {0}", Level);

            // Only the player's casts are announced, and they are announced after the cast has
            // fully applied.
            if (IsPlayerSkill)
            {
                GlobalEvent<SkillNames>.Send(GlobalEventType.PLAYER_CHARACTER_CAST_SKILL, Name);
            }
        }

        /// <summary>
        /// Stops the skill's running cooldown and order and gives every charge back.
        /// </summary>
        public void Deactivate()
        {
            // Both timers are stopped because a cooldown left running would add one more charge on
            // top of the refilled MaxCount when its current wait ends.
            StopXCoroutine(ref _cooldownCoroutine);
            StopXCoroutine(ref _dropOrderCoroutine);
            RemainingCooldownTime = 0f;
            _count = MaxCount;
            _castOrder = 0;

            // Refreshes the HUD key so it shows the full charges and no cooldown.
            SetCooldownOfHUD();
        }

        public void SpawnWarningSoliloquy()
        {
            if (IsPlayerSkill && UIManager.Instance != null)
            {
                UIManager.Instance.SpawnSoliloquy(SoliloquyTypes.CanNotUsedYet);
            }
        }

        #endregion

        #region Resource

        /// <summary>
        /// The cost in the skill's consume type after the owner's cost stats. A percent cost is the
        /// percentage of the maximum (or current) value; 20 at a maximum of 500 costs 100.
        /// </summary>
        public int GetResourceCost()
        {
            if (Data == null || Data.VitalConsumeType == VitalConsumeTypes.None || Owner == null || Owner.MyVital == null)
            {
                return 0;
            }

            // The cost table is read at level 1 or higher, so an unlearned skill reports its level
            // 1 cost.
            int cost = Data.GetResourceCost(Mathf.Max(1, Level));
            switch (Data.VitalConsumeType)
            {
                case VitalConsumeTypes.MaxLifePercent:
                case VitalConsumeTypes.MaxResourcePercent:
                case VitalConsumeTypes.CurrentLifePercent:
                case VitalConsumeTypes.CurrentResourcePercent:
                    // For these four types the table value is a percentage of the amount GetMax
                    // returns, rounded to the nearest integer. The fixed types use the table value
                    // as it is.
                    cost = Mathf.RoundToInt(Owner.MyVital.GetMax(Data.VitalConsumeType) * cost * 0.01f);
                    break;
            }

            // The owner's cost stats apply last, to fixed and percent costs alike.
            return Owner.MyVital.CalculateResourceCostByStat(cost, Data);
        }

        public bool CheckResourceCost()
        {
            if (Data == null || Data.VitalConsumeType == VitalConsumeTypes.None)
            {
                return true;
            }

            // The cheat lifts the check only for the player's skills.
            if (IsPlayerSkill && Singleton<GameSetting>.Instance.Cheat.NotCostResoure)
            {
                return true;
            }

            // Compares the owner's current amount of the consumed vital with the final cost.
            return Owner.MyVital.GetCurrent(Data.VitalConsumeType) >= GetResourceCost();
        }

        private void UseResource()
        {
            // A cost of 0 or less spends nothing, which covers the None type and costs that stats
            // reduce to zero.
            int cost = GetResourceCost();
            if (cost <= 0)
            {
                return;
            }

            switch (Data.VitalConsumeType)
            {
                case VitalConsumeTypes.FixedLife:
                case VitalConsumeTypes.MaxLifePercent:
                case VitalConsumeTypes.CurrentLifePercent:
                    // Life costs are taken straight off the current life and the gauge is
                    // refreshed by hand. Resource costs go through UseCurrentValue and are skipped
                    // when the owner has no SkillResource.
                    Owner.MyVital.Life.AddCurrentValue(-cost);
                    Owner.MyVital.RefreshLifeGauge();
                    break;

                case VitalConsumeTypes.FixedResource:
                case VitalConsumeTypes.MaxResourcePercent:
                case VitalConsumeTypes.CurrentResourcePercent:
                    Owner.MyVital.SkillResource?.UseCurrentValue(cost);
                    break;
            }
        }

        #endregion

        #region Cooldown

        public float GetCooldownTime()
        {
            return GetCooldownTime(Owner, Data, Level);
        }

        /// <summary>
        /// The cooldown of data at level for owner, shortened by CooldownTimeReductionRate (plus
        /// the category's own rate for power, ultimate and dash skills). IgnoreCooldownTime and the
        /// player's no-cooldown cheat make it zero. The skill details panel asks it for any level.
        /// </summary>
        public static float GetCooldownTime(TSCharacter owner, SkillData data, int level)
        {
            if (data == null)
            {
                return 0f;
            }

            if (owner != null && owner.IsPlayer && Singleton<GameSetting>.Instance.Cheat.NoCooldownTime)
            {
                return 0f;
            }

            // The level is raised to at least 1, so the panel shows the level 1 cooldown for a
            // level 0 skill.
            float cooldown = data.Cooldown.GetValueByLevel(data.CooldownByLevel, Mathf.Max(1, level));
            if (owner == null || owner.Stat == null)
            {
                return Mathf.Max(0f, cooldown);
            }

            // The stat cancels the cooldown only when its value is exactly 1.
            if (owner.Stat.FindValueToInt(StatNames.IgnoreCooldownTime) == 1)
            {
                return 0f;
            }

            // The rates are added and then clamped to 0..1. A general rate of 0.3 plus a power
            // rate of 0.2 turns a 10 second cooldown into 5 seconds, and a total of 1.2 makes it
            // 0.
            float reductionRate = owner.Stat.FindValue(StatNames.CooldownTimeReductionRate);
            switch (data.Category)
            {
                case SkillCategories.Power:
                    reductionRate += owner.Stat.FindValue(StatNames.PowerSkillCooldownTimeReductionRate);
                    break;
                case SkillCategories.Ultimate:
                    reductionRate += owner.Stat.FindValue(StatNames.UltimateSkillCooldownTimeReductionRate);
                    break;
                case SkillCategories.Dash:
                    reductionRate += owner.Stat.FindValue(StatNames.DashCooldownTimeReductionRate);
                    break;
            }

            return Mathf.Max(0f, cooldown * (1f - Mathf.Clamp01(reductionRate)));
        }

        private void UseCount()
        {
            _count = Mathf.Max(0, _count - 1);

            // When a cooldown is already running, a cast only takes a charge, and the running loop
            // keeps refilling until all charges are back.
            if (_cooldownCoroutine == null)
            {
                _cooldownCoroutine = StartXCoroutine(ProcessCooldown());
            }

            SetCooldownOfHUD();
        }

        private IEnumerator ProcessCooldown()
        {
            // Charges return one at a time. With MaxCount 2 and both spent, two full cooldowns
            // pass before the skill is full again.
            while (_count < MaxCount)
            {
                // The cooldown is read again for each charge, so a stat change takes effect from
                // the next charge.
                CooldownTime = GetCooldownTime();
                RemainingCooldownTime = CooldownTime;

                // Waits at least one frame, so a zero cooldown still stores its handle first.
                do
                {
                    yield return null;
                    RemainingCooldownTime -= Time.deltaTime;
                    RefreshCooldownOfHUD();
                } while (RemainingCooldownTime > 0f);

                RemainingCooldownTime = 0f;
                // Exactly one charge returns per wait, and the loop condition keeps _count at or
                // below MaxCount.
                _count += 1;
                SetCooldownOfHUD();
            }

            // Clearing the handle lets the next UseCount start a fresh loop.
            _cooldownCoroutine = null;
        }

        /// <summary>
        /// Hands the skill's cooldown state to its key on the player's HUD.
        /// </summary>
        public void SetCooldownOfHUD()
        {
            HUDCommandItem commandItem = FindCommandItem();
            if (commandItem == null)
            {
                return;
            }

            // Sets the charge display before the fill, and RefreshCooldownOfHUD then draws the
            // fill only while no charge is left.
            commandItem.SetCooldowning(IsCooldown);
            commandItem.SetSkillCount(_count, MaxCount);
            RefreshCooldownOfHUD();
        }

        private void RefreshCooldownOfHUD()
        {
            if (!IsCooldown)
            {
                return;
            }

            HUDCommandItem commandItem = FindCommandItem();
            if (commandItem != null)
            {
                // The fill is the remaining time over the full cooldown, starting at 1 right after
                // the last charge is spent and falling toward 0.
                commandItem.SetCooldownFillAmount(RemainingCooldownTime.SafeDivide(CooldownTime));
                commandItem.SetCooldownText(RemainingCooldownTime);
            }
        }

        private HUDCommandItem FindCommandItem()
        {
            if (!IsPlayerSkill || UIManager.Instance == null || UIManager.Instance.HUDPlayerCharacter == null)
            {
                return null;
            }

            VCharacter character = GameApp.GetSelectedCharacter();
            VSkill skill = character != null ? character.Skill.Find(Name) : null;
            // A skill that is not bound to any action has no key on the HUD.
            if (skill == null || skill.ActionName == ActionNames.None)
            {
                return null;
            }

            return UIManager.Instance.HUDPlayerCharacter.FindCommandItem(skill.ActionName);
        }

        #endregion

        #region Order

        /// <summary>
        /// True while a skill with several hitmarks waits for its next cast in order.
        /// </summary>
        public bool CheckCastingSkillOrder()
        {
            // With a single hitmark, or at order 0, this is false.
            return Data != null && Data.Hitmarks != null && Data.Hitmarks.Length > 1 && _castOrder > 0;
        }

        public float GetDropOrderWaitTime()
        {
            return DropOrderWaitTime;
        }

        private void ActivateHitmark()
        {
            if (!Data.UseHitmarkDirectlyOnCast || !DataValidator.IsValidArray(Data.Hitmarks) || Owner.Attack == null)
            {
                return;
            }

            // The clamp keeps the index inside the array.
            int index = Mathf.Clamp(_castOrder, 0, Data.Hitmarks.Length - 1);
            Owner.Attack.Activate(Data.Hitmarks[index]);

            if (Data.Hitmarks.Length > 1)
            {
                // With three hitmarks, casts fire 0, 1 and 2, and the order then wraps back to 0.
                // No drop timer starts after the last hitmark, because the order is already 0.
                _castOrder = (index + 1) % Data.Hitmarks.Length;
                // Each cast restarts the wait, so quick casts keep the order going.
                StopXCoroutine(ref _dropOrderCoroutine);
                if (_castOrder > 0)
                {
                    _dropOrderCoroutine = CoroutineNextTimer(DropOrderWaitTime, DropOrder);
                }
            }
        }

        private void DropOrder()
        {
            _castOrder = 0;
            _dropOrderCoroutine = null;
        }

        #endregion

        #region Buff

        private void ApplyBuffs()
        {
            if (Data.Buffs == null || Owner.Buff == null)
            {
                return;
            }

            for (int i = 0; i < Data.Buffs.Length; i++)
            {
                // None entries are placeholders and are skipped.
                if (Data.Buffs[i] == BuffNames.None)
                {
                    continue;
                }

                BuffAssetData buffData = ScriptableDataManager.FindBuffClone(Data.Buffs[i]);
                if (buffData != null && buffData.IsValid())
                {
                    // The buff takes the skill's level, and a buff that is not found or not valid
                    // is skipped silently.
                    Owner.Buff.Add(buffData, Level, Owner);
                }
            }
        }

        #endregion

        #region Passive

        private void AddPassives()
        {
            if (Data == null || Data.Passives == null)
            {
                return;
            }

            for (int i = 0; i < Data.Passives.Length; i++)
            {
                PassiveNames passiveName = Data.Passives[i];
                if (passiveName == PassiveNames.None)
                {
                    continue;
                }

                // Matching by name is what keeps repeated RefreshLevel calls from spawning
                // duplicate passives.
                PassiveEntity passive = _passives.Find(x => x != null && x.Name == passiveName);
                if (passive != null)
                {
                    passive.SetLevel(Level);
                    continue;
                }

                passive = PassiveEntity.Spawn(transform);
                if (passive.Setup(Owner, passiveName, Level))
                {
                    _passives.Add(passive);
                }
                else
                {
                    // A passive whose Setup fails is released right away, so it is neither kept
                    // nor tracked.
                    passive.Release();
                }
            }
        }

        public void RemovePassives()
        {
            for (int i = 0; i < _passives.Count; i++)
            {
                if (_passives[i] != null)
                {
                    _passives[i].Release();
                }
            }
            // The list is emptied after the release, so a later AddPassives spawns the passives
            // anew.
            _passives.Clear();
        }

        protected override void OnRelease()
        {
            base.OnRelease();

            // Releasing the skill also releases every passive spawned under it.
            RemovePassives();
        }

        #endregion

        #region Log

        private void LogInfo(string format, params object[] args)
        {
            // Every log line starts with the skill's name, so lines from different skills can be
            // told apart.
            Log.Info(LogTags.Skill, StringGetter.ConcatStringWithComma(Name.ToLogString(), format), args);
        }

        #endregion
    }
}
