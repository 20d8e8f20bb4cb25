/*
 * Keeps one character's live buff entities and routes every change through them. Add checks the
 * data, the owner's life and the rest timer, then either refreshes the entity already on the
 * character or spawns a new one below this object and sets it up. An entity whose duration runs
 * out calls Remove on this system, which releases it. For the player, each add and remove also
 * updates the HUD, the profile statistics and a global event. OnStart replays the saved buffs once
 * Awake has found the owner.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// The buffs on a character, one BuffEntity per buff name below this object. Adding a buff
    /// that is already on refreshes it, and a Stack buff also gains a stack. A buff with a RestTime
    /// cannot be added again until RestTime has passed since it was last added. The player's buffs
    /// are announced (PLAYER_CHARACTER_ADD_BUFF / REMOVE_BUFF), shown on the HUD and kept in the
    /// profile's statistics, from which they come back when the player is spawned again.
    /// </summary>
    public class BuffSystem : XBehaviour
    {
        /// <summary>
        /// Assigned by AutoGetComponents, or looked up in Awake when left empty; BuffEntity.Setup
        /// takes its owner from here.
        /// </summary>
        public TSCharacter Owner;

        /// <summary>
        /// Holds at most one entity per buff name, because Add refreshes a found entity instead of
        /// spawning a second one.
        /// </summary>
        private readonly List<BuffEntity> _buffs = new List<BuffEntity>();
        /// <summary>
        /// Maps a buff to the Time.time from which it may be added again; entries are only
        /// overwritten, and a passed time simply stops blocking.
        /// </summary>
        private readonly Dictionary<BuffNames, float> _restEndTimes = new Dictionary<BuffNames, float>();

        private bool IsPlayer
        {
            get { return Owner != null && Owner.IsPlayer; }
        }

        private VProfile ProfileInfo
        {
            get { return GameApp.GetSelectedProfile(); }
        }

        public override void AutoGetComponents()
        {
            Owner = GetComponentInParent<TSCharacter>();
        }

        /// <summary>
        /// Fills Owner before OnStart, since RestoreSavedBuffs and IsPlayer depend on it.
        /// </summary>
        protected void Awake()
        {
            if (Owner == null)
            {
                Owner = GetComponentInParent<TSCharacter>();
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            RestoreSavedBuffs();
        }

        #region Add / Remove

        public BuffEntity Add(BuffAssetData assetData, int level, Component source)
        {
            if (assetData == null || !assetData.IsValid())
            {
                return null;
            }

            // A missing vital or life counts as alive; only a known dead owner is refused.
            if (Owner == null || (Owner.MyVital != null && Owner.MyVital.Life != null && Owner.MyVital.Life.IsDead))
            {
                return null;
            }

            // The check comes before the new stamp: with RestTime 5 added at time 10, the end is
            // 15, so a request at 12 is refused and one at 15 passes because 15 < 15 is false.
            if (CheckResting(assetData.Name))
            {
                LogInfo("휴식 중인 버프({0})를 추가할 수 없습니다.", assetData.Name.ToLogString());
                return null;
            }

            // The stamp is set even when the buff is already on and is only refreshed below.
            if (assetData.RestTime > 0f)
            {
                _restEndTimes[assetData.Name] = Time.time + assetData.RestTime;
            }

            BuffEntity buff = Find(assetData.Name);
            if (buff != null)
            {
                // At the maximum AddStack returns false and no stack is recorded, but Refresh
                // below still restarts the duration.
                if (assetData.Application == BuffApplications.Stack && buff.AddStack())
                {
                    LogInfo("버프({0})의 스택을 추가합니다. {1}/{2}", buff.Name.ToLogString(), buff.Stack, buff.MaxStack);
                    if (IsPlayer)
                    {
                        ProfileInfo?.Statistics.RegisterStack(buff.Name, buff.Stack);
                    }
                }

                // Replaces the source, reapplies stats only for a higher level, and starts the
                // duration over.
                buff.Refresh(level, source);
                return buff;
            }

            buff = BuffEntity.Spawn(assetData.Name, transform);
            // The entity joins the list before Setup, so a later Find or Remove for this name
            // finds it.
            _buffs.Add(buff);
            buff.Setup(this, assetData, level, source);

            LogInfo("버프({0})를 추가합니다. 레벨: {1}, 지속시간: {2}", buff.Name.ToLogString(), buff.Level, buff.Duration);

            if (IsPlayer)
            {
                AddHUDItem(buff);
                ProfileInfo?.Statistics.RegisterBuff(buff);
                GlobalEvent<BuffNames, int>.Send(GlobalEventType.PLAYER_CHARACTER_ADD_BUFF, buff.Name, buff.Level);
            }

            return buff;
        }

        public void Remove(BuffNames buffName)
        {
            BuffEntity buff = Find(buffName);
            if (buff != null)
            {
                Remove(buff);
            }
        }

        public void Remove(BuffEntity buff)
        {
            // A second Remove of the same entity stops here, so Release and the player
            // notifications run once.
            if (buff == null || !_buffs.Remove(buff))
            {
                return;
            }

            LogInfo("버프({0})를 삭제합니다.", buff.Name.ToLogString());

            // Unity defers Destroy to the end of the frame, so Name and AssetData can still be
            // read for the HUD, statistics and event below.
            buff.Release();

            if (IsPlayer)
            {
                RemoveHUDItem(buff);
                ProfileInfo?.Statistics.UnregisterBuff(buff.Name);
                GlobalEvent<BuffNames>.Send(GlobalEventType.PLAYER_CHARACTER_REMOVE_BUFF, buff.Name);
            }
        }

        private bool CheckResting(BuffNames buffName)
        {
            // A buff never stamped has no entry and is never resting.
            return _restEndTimes.TryGetValue(buffName, out float restEndTime) && Time.time < restEndTime;
        }

        #endregion

        #region Find

        public BuffEntity Find(BuffNames buffName)
        {
            for (int i = 0; i < _buffs.Count; i++)
            {
                if (_buffs[i].Name == buffName)
                {
                    return _buffs[i];
                }
            }

            return null;
        }

        public bool ContainsKey(BuffNames buffName)
        {
            return Find(buffName) != null;
        }

        public int FindStack(BuffNames buffName)
        {
            BuffEntity buff = Find(buffName);
            return buff != null ? buff.Stack : 0;
        }

        public bool ContainsStateEffect(StateEffects stateEffect)
        {
            if (stateEffect == StateEffects.None)
            {
                return false;
            }

            for (int i = 0; i < _buffs.Count; i++)
            {
                // Stops at the first buff that carries the effect.
                if (_buffs[i].AssetData.StateEffect == stateEffect)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// How many different state effects the character has.
        /// </summary>
        public int GetStateEffectCount()
        {
            // The set counts each effect once: buffs with effects A, A and B give 2.
            HashSet<StateEffects> stateEffects = new HashSet<StateEffects>();
            for (int i = 0; i < _buffs.Count; i++)
            {
                if (_buffs[i].AssetData.StateEffect != StateEffects.None)
                {
                    stateEffects.Add(_buffs[i].AssetData.StateEffect);
                }
            }

            return stateEffects.Count;
        }

        /// <summary>
        /// True when a buff that came from a skill of the category is on.
        /// </summary>
        public bool ContainsSkillCategory(SkillCategories category)
        {
            for (int i = 0; i < _buffs.Count; i++)
            {
                SkillNames skillName = _buffs[i].AssetData.Skill;
                if (skillName == SkillNames.None)
                {
                    continue;
                }

                // Looks up the skill data for each buff on every call.
                SkillData skillData = JsonDataManager.FindSkillDataClone(skillName);
                if (DataValidator.IsValid(skillData) && skillData.Category == category)
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region HUD

        /// <summary>
        /// One buff item for each buff under parent, for a target gauge.
        /// </summary>
        public UCBuffItem[] SpawnUCBuffItems(Transform parent)
        {
            List<UCBuffItem> items = new List<UCBuffItem>();
            for (int i = 0; i < _buffs.Count; i++)
            {
                UCBuffItem item = ResourcesManager.SpawnUCBuffItem(parent, _buffs[i].Name, _buffs[i].Stack, _buffs[i].MaxStack);
                if (item != null)
                {
                    items.Add(item);
                }
            }

            return items.ToArray();
        }

        private void AddHUDItem(BuffEntity buff)
        {
            if (UIManager.Instance != null && UIManager.Instance.HUDPlayerCharacter != null)
            {
                buff.HUDItem = UIManager.Instance.HUDPlayerCharacter.AddBuffItem(buff.AssetData, buff.Stack, buff.MaxStack);
            }
        }

        private void RemoveHUDItem(BuffEntity buff)
        {
            if (UIManager.Instance != null && UIManager.Instance.HUDPlayerCharacter != null)
            {
                // The HUD item is removed by asset data, not by the entity.
                UIManager.Instance.HUDPlayerCharacter.RemoveBuffItem(buff.AssetData);
            }
            // Cleared even without a HUD, so the entity stops updating an item it no longer owns.
            buff.HUDItem = null;
        }

        #endregion

        #region Save

        /// <summary>
        /// Gives the player back the buffs recorded in the profile, at their saved level and stack.
        /// </summary>
        private void RestoreSavedBuffs()
        {
            if (!IsPlayer || ProfileInfo == null || ProfileInfo.Statistics.ActiveBuffs.Count == 0)
            {
                return;
            }

            // Copies the list before clearing it, because each Add below registers its buff into
            // the same statistics again.
            List<VBuff> savedBuffs = new List<VBuff>(ProfileInfo.Statistics.ActiveBuffs);
            ProfileInfo.Statistics.ClearActiveBuff();

            for (int i = 0; i < savedBuffs.Count; i++)
            {
                BuffAssetData assetData = ScriptableDataManager.FindBuffClone(savedBuffs[i].Name);
                // The owner stands in as the source. A new system has no rest stamps yet, so a
                // rest time does not block restoring.
                BuffEntity buff = Add(assetData, savedBuffs[i].Level, Owner);
                if (buff == null)
                {
                    continue;
                }

                // Starts from the stack Add produced, usually 1: a saved stack of 3 gives two
                // AddStack calls. Past MaxStack those calls just return false.
                for (int stack = buff.Stack; stack < savedBuffs[i].Stack; stack++)
                {
                    buff.AddStack();
                }
                // AddStack records nothing by itself, and for a buff first added by this Add only
                // the buff was registered, so the final stack is written here.
                ProfileInfo.Statistics.RegisterStack(buff.Name, buff.Stack);
            }
        }

        #endregion

        #region Log

        private void LogInfo(string format, params object[] args)
        {
            // Without an owner, the object's hierarchy name leads the log line instead.
            string owner = Owner != null ? Owner.Name.ToLogString() : GetHierarchyName();
            Log.Info(LogTags.Buff, StringGetter.ConcatStringWithComma(owner, format), args);
        }

        #endregion
    }
}
