/*
 * Keeps a character's list of SkillEntity children and answers lookups, casts and level refreshes
 * over that list. Every add goes through Add(skillName, baseLevel). It re-levels an entry that
 * already has that name, so each name has at most one entry, or clones the skill data and spawns a
 * new entity under this transform. For the player, OnStart loads the selected character's learned
 * skills, and the registered global data events add, remove, re-level or reload entries. Each
 * handler does nothing when the owner is not the player. Lookups scan the list in the order
 * entries were added, and the first match wins.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// The skills of a character, one SkillEntity per skill below this object. The player's skills
    /// follow the selected character's learned skills: they are loaded on start and kept in step
    /// through the skill data events. A monster's skills are added by the monster itself.
    /// </summary>
    public class SkillSystem : XBehaviour
    {
        /// <summary>
        /// Filled from the nearest TSCharacter on this object or a parent when the inspector leaves
        /// it empty. It is passed to every SkillEntity in Setup and decides IsPlayer.
        /// </summary>
        public TSCharacter Owner;

        /// <summary>
        /// Kept in the order entries were added. Find, GetElemetalSkill and GetCastableSkills scan
        /// it front to back and return the first match.
        /// </summary>
        private readonly List<SkillEntity> _skills = new List<SkillEntity>();

        /// <summary>
        /// Returns the internal list itself. Adding or removing through it skips the spawning,
        /// setup, deactivation and destruction that Add and Remove do.
        /// </summary>
        public List<SkillEntity> Skills
        {
            get { return _skills; }
        }

        /// <summary>
        /// False when there is no owner. That turns LoadPlayerSkills and every data-event handler
        /// below into a no-op.
        /// </summary>
        private bool IsPlayer
        {
            get { return Owner != null && Owner.IsPlayer; }
        }

        public override void AutoGetComponents()
        {
            Owner = GetComponentInParent<TSCharacter>();
        }

        /// <summary>
        /// Finds the owner at wake-up if neither the inspector nor AutoGetComponents set it, since
        /// IsPlayer and SkillEntity.Setup both read Owner.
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

            // Only the player's list is filled here. A monster returns at once and gets its skills
            // through Add calls.
            LoadPlayerSkills();
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // Each registration here has a matching Unregister in UnregisterGlobalEvent with the
            // same event type and handler. A new event needs both lines.
            GlobalEvent<SkillNames, int>.Register(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL, OnAddCharacterSkill);
            GlobalEvent<SkillNames>.Register(GlobalEventType.GAME_DATA_REMOVE_CHARACTER_SKILL, OnRemoveCharacterSkill);
            GlobalEvent<SkillNames, int>.Register(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, OnRefreshCharacterSkillLevel);
            GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_RESET, OnResetCharacterSkillLevel);
            GlobalEvent<ActionNames, SkillNames>.Register(GlobalEventType.GAME_DATA_ASSIGN_CHARACTER_SKILL, OnAssignCharacterSkill);
            GlobalEvent<SkillNames>.Register(GlobalEventType.GAME_DATA_UNASSIGN_CHARACTER_SKILL, OnUnassignCharacterSkill);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<SkillNames, int>.Unregister(GlobalEventType.GAME_DATA_ADD_CHARACTER_SKILL, OnAddCharacterSkill);
            GlobalEvent<SkillNames>.Unregister(GlobalEventType.GAME_DATA_REMOVE_CHARACTER_SKILL, OnRemoveCharacterSkill);
            GlobalEvent<SkillNames, int>.Unregister(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_REFRESH, OnRefreshCharacterSkillLevel);
            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_RESET, OnResetCharacterSkillLevel);
            GlobalEvent<ActionNames, SkillNames>.Unregister(GlobalEventType.GAME_DATA_ASSIGN_CHARACTER_SKILL, OnAssignCharacterSkill);
            GlobalEvent<SkillNames>.Unregister(GlobalEventType.GAME_DATA_UNASSIGN_CHARACTER_SKILL, OnUnassignCharacterSkill);
        }

        #region Player

        /// <summary>
        /// Adds each learned skill at its total level. Add reuses an existing entry, so calling
        /// this again only updates levels and creates no duplicates. Skills that are no longer
        /// learned stay in the list.
        /// </summary>
        private void LoadPlayerSkills()
        {
            if (!IsPlayer)
            {
                return;
            }

            VCharacter character = GameApp.GetSelectedCharacter();
            if (character == null)
            {
                return;
            }

            // The skill's total level is used as the base level, not the raw learned level.
            VSkill[] skills = character.Skill.GetMySkills();
            for (int i = 0; i < skills.Length; i++)
            {
                Add(skills[i].Name, skills[i].GetTotalLevel());
            }
        }

        private void OnAddCharacterSkill(SkillNames skillName, int level)
        {
            if (IsPlayer)
            {
                Add(skillName, level);
            }
        }

        private void OnRemoveCharacterSkill(SkillNames skillName)
        {
            if (IsPlayer)
            {
                Remove(skillName);
            }
        }

        /// <summary>
        /// Takes the same path as adding. Add sets the base level of an existing entry and creates
        /// the entry if it is missing, so a refresh for an unknown skill adds it.
        /// </summary>
        private void OnRefreshCharacterSkillLevel(SkillNames skillName, int level)
        {
            if (IsPlayer)
            {
                Add(skillName, level);
            }
        }

        private void OnResetCharacterSkillLevel()
        {
            if (!IsPlayer)
            {
                return;
            }

            // Every entry is reset first, then LoadPlayerSkills sets the learned ones back to
            // their totals. An entry that GetMySkills no longer returns keeps whatever level
            // ResetLevel left it at.
            for (int i = 0; i < _skills.Count; i++)
            {
                _skills[i].ResetLevel();
            }
            LoadPlayerSkills();
        }

        /// <summary>
        /// The action and skill arguments are not used. Every skill the selected character reports
        /// as assigned is refreshed.
        /// </summary>
        private void OnAssignCharacterSkill(ActionNames actionName, SkillNames skillName)
        {
            if (IsPlayer)
            {
                RefreshLevelOfAssignedSkills();
            }
        }

        private void OnUnassignCharacterSkill(SkillNames skillName)
        {
            if (IsPlayer)
            {
                // Only the unassigned skill is refreshed. The null-conditional call skips a skill
                // that is not in the list.
                Find(skillName)?.RefreshLevel();
            }
        }

        #endregion

        #region Add / Remove

        /// <summary>
        /// Adds the skill at level 1, or brings back to level 1 a skill that was reset.
        /// </summary>
        public SkillEntity Add(SkillNames skillName)
        {
            // Examples: an entry with BaseLevel 3 stays at 3, one reset to BaseLevel 0 goes back
            // to 1, and a skill not yet in the list is added at 1.
            SkillEntity skill = Find(skillName);
            return Add(skillName, skill != null ? Mathf.Max(1, skill.BaseLevel) : 1);
        }

        /// <summary>
        /// Adds the skill at baseLevel, or sets an existing skill to baseLevel. Null for a skill
        /// without data.
        /// </summary>
        public SkillEntity Add(SkillNames skillName, int baseLevel)
        {
            // None is rejected before any lookup or data load, and the caller gets null.
            if (skillName == SkillNames.None)
            {
                return null;
            }

            // An existing entry keeps its object and is only re-leveled, so repeated calls never
            // spawn a second entity for the same name.
            SkillEntity skill = Find(skillName);
            if (skill != null)
            {
                skill.SetBaseLevel(baseLevel);
                return skill;
            }

            // The data must pass DataValidator. If it does not, a warning is logged, nothing is
            // spawned and null is returned.
            SkillData skillData = JsonDataManager.FindSkillDataClone(skillName);
            if (!DataValidator.IsValid(skillData))
            {
                LogWarning("기술({0})의 데이터를 찾을 수 없습니다.", skillName.ToLogString());
                return null;
            }

            // The entity is set up before it joins the list, so Find never hands out an entity
            // that has no owner or data.
            skill = SpawnSkillEntity();
            skill.Setup(Owner, skillData, baseLevel);
            _skills.Add(skill);

            LogInfo("기술({0})을 추가합니다. 레벨: {1}", skillName.ToLogString(), skill.Level);
            return skill;
        }

        /// <summary>
        /// Takes an entity from the resources manager, parented to this transform. If that returns
        /// null, it builds an empty child object with a SkillEntity so Add still gets an entity.
        /// </summary>
        private SkillEntity SpawnSkillEntity()
        {
            SkillEntity skill = Resource.ResourcesManager.SpawnSkillEntity(transform);
            if (skill == null)
            {
                GameObject spawned = new GameObject("SkillEntity");
                spawned.transform.SetParent(transform, false);
                skill = spawned.AddComponent<SkillEntity>();
            }
            return skill;
        }

        public void Remove(SkillNames skillName)
        {
            // An unknown name returns without logging.
            SkillEntity skill = Find(skillName);
            if (skill == null)
            {
                return;
            }

            // The entry leaves the list before it is deactivated and destroyed, so lookups made
            // during those calls no longer find it.
            _skills.Remove(skill);
            skill.Deactivate();
            skill.RemovePassives();
            Destroy(skill.gameObject);

            LogInfo("기술({0})을 삭제합니다.", skillName.ToLogString());
        }

        #endregion

        #region Find

        /// <summary>
        /// Linear scan by name. Returns null when the skill is not in the list.
        /// </summary>
        public SkillEntity Find(SkillNames skillName)
        {
            for (int i = 0; i < _skills.Count; i++)
            {
                if (_skills[i].Name == skillName)
                {
                    return _skills[i];
                }
            }

            return null;
        }

        public bool ContainsKey(SkillNames skillName)
        {
            return Find(skillName) != null;
        }

        public bool CheckLearned(SkillNames skillName)
        {
            // A skill that is in the list at level 0, for example after a reset, counts as not
            // learned here but still counts for ContainsKey.
            return FindLevel(skillName) > 0;
        }

        /// <summary>
        /// The skill's level; 0 for a skill the character does not have.
        /// </summary>
        public int FindLevel(SkillNames skillName)
        {
            SkillEntity skill = Find(skillName);
            return skill != null ? skill.Level : 0;
        }

        /// <summary>
        /// The monster's elemental attack skill, if it has one.
        /// </summary>
        public SkillEntity GetElemetalSkill()
        {
            // Level-0 entries are skipped, and the first elemental entry in list order is
            // returned.
            for (int i = 0; i < _skills.Count; i++)
            {
                if (_skills[i].Level > 0 && _skills[i].Data.Type == MonsterSkillTypes.Elemental)
                {
                    return _skills[i];
                }
            }

            return null;
        }

        /// <summary>
        /// The learned skills that are cast (active use), in the order they were added.
        /// </summary>
        public List<SkillNames> GetCastableSkills()
        {
            // A new list is built on each call, so the caller may keep or change it.
            List<SkillNames> result = new List<SkillNames>();
            for (int i = 0; i < _skills.Count; i++)
            {
                // Active and SelectActive are the only use types counted. Level-0 entries are left
                // out.
                if (_skills[i].Level > 0 && (_skills[i].Use == SkillUseTypes.Active || _skills[i].Use == SkillUseTypes.SelectActive))
                {
                    result.Add(_skills[i].Name);
                }
            }

            return result;
        }

        public SkillNames GetCastableSkill()
        {
            // Builds the full castable list just to take its first entry. The result is None when
            // nothing is castable.
            List<SkillNames> skills = GetCastableSkills();
            return skills.Count > 0 ? skills[0] : SkillNames.None;
        }

        #endregion

        #region Cast

        public bool TryCast(SkillNames skillName, bool ignoreLog)
        {
            // A missing skill returns false, with a warning unless ignoreLog is set. Otherwise the
            // entity's TryActivate decides, using the same ignoreLog.
            SkillEntity skill = Find(skillName);
            if (skill == null)
            {
                if (!ignoreLog)
                {
                    LogWarning("기술({0})을 가지고 있지 않습니다.", skillName.ToLogString());
                }
                return false;
            }

            return skill.TryActivate(ignoreLog);
        }

        public void DoCast(SkillNames skillName)
        {
            // Activates without the TryActivate check. Does nothing for a skill not in the list.
            Find(skillName)?.Activate();
        }

        #endregion

        #region Level

        public void RefreshLevelOfAllSkills()
        {
            for (int i = 0; i < _skills.Count; i++)
            {
                _skills[i].RefreshLevel();
            }
        }

        public void RefreshLevelOfAssignedSkills()
        {
            // Only the player looks up the selected character. For a non-player, or with no
            // selected character, character is null and every skill is refreshed.
            VCharacter character = IsPlayer ? GameApp.GetSelectedCharacter() : null;
            for (int i = 0; i < _skills.Count; i++)
            {
                // With a character, only the skills it reports as assigned are refreshed.
                if (character == null || character.Skill.CheckAssigned(_skills[i].Name))
                {
                    _skills[i].RefreshLevel();
                }
            }
        }

        /// <summary>
        /// Skill levels from awards are part of every learned skill's level, so all are refreshed.
        /// </summary>
        public void RefreshLevelOfAwardedSkills()
        {
            RefreshLevelOfAllSkills();
        }

        #endregion

        #region Log

        private void LogInfo(string format, params object[] args)
        {
            // Uses the owner's name, or the hierarchy name when there is no owner, joined to the
            // format with a comma so every line shows whose skill it is.
            string owner = Owner != null ? Owner.Name.ToLogString() : GetHierarchyName();
            Log.Info(LogTags.Skill, StringGetter.ConcatStringWithComma(owner, format), args);
        }

        private void LogWarning(string format, params object[] args)
        {
            string owner = Owner != null ? Owner.Name.ToLogString() : GetHierarchyName();
            Log.Warning(LogTags.Skill, StringGetter.ConcatStringWithComma(owner, format), args);
        }

        #endregion
    }
}
