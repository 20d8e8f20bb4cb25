/*
 * Keeps a list of the AttackEntity components under this object and routes activate and deactivate
 * calls to them by hitmark name. The list is rebuilt from the hierarchy in Awake, in OnStart
 * through Initialization, and at the start of RegisterAll, and Register also appends each attack
 * it spawns. Name lookups return the first attack whose Name matches, so if two attacks share a
 * name, the later one is never reached by name. Owner is filled from the parents when empty and is
 * given to attacks that have none when they are activated or registered.
 */
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;

namespace ObmeRix
{
    /// <summary>
    /// The attacks of a character: every AttackEntity below this object, found by hitmark name.
    /// Animation events activate and stop them by name. RegisterAll adds an attack for each hitmark
    /// of the owner's skills that has none yet.
    /// </summary>
    public class AttackSystem : XBehaviour
    {
        public TSCharacter Owner;

        private readonly List<AttackEntity> _entities = new List<AttackEntity>();

        public override void AutoGetComponents()
        {
            Owner = GetComponentInParent<TSCharacter>();
        }

        protected void Awake()
        {
            if (Owner == null)
            {
                Owner = GetComponentInParent<TSCharacter>();
            }

            // Builds the list early so name lookups already work before OnStart, while hitmarks
            // are only loaded later in Initialization.
            Refresh();
        }

        protected override void OnStart()
        {
            base.OnStart();

            Initialization();
        }

        /// <summary>
        /// Loads every attack's hitmark and turns every attack off.
        /// </summary>
        public void Initialization()
        {
            // Rebuilding first means attacks added under this object since Awake are also
            // initialized.
            Refresh();

            for (int i = 0; i < _entities.Count; i++)
            {
                _entities[i].Initialization();
            }
        }

        private void Refresh()
        {
            _entities.Clear();
            // The true argument includes inactive children, so disabled attack objects are still
            // found.
            _entities.AddRange(GetComponentsInChildren<AttackEntity>(true));
        }

        public AttackEntity FindEntity(HitmarkNames hitmarkName)
        {
            if (hitmarkName == HitmarkNames.None)
            {
                return null;
            }

            for (int i = 0; i < _entities.Count; i++)
            {
                if (_entities[i] != null && _entities[i].Name == hitmarkName)
                {
                    return _entities[i];
                }
            }

            return null;
        }

        #region Activate

        /// <summary>
        /// Activates the first attack.
        /// </summary>
        public void Activate()
        {
            // Does nothing when no attack was found, and the first is whichever one
            // GetComponentsInChildren returned first.
            if (_entities.Count > 0)
            {
                Activate(_entities[0]);
            }
        }

        public void Activate(string hitmarkNameString)
        {
            HitmarkNames hitmarkName = HitmarkNames.None;
            // When ConvertTo returns false nothing happens and nothing is logged, unlike an
            // unknown name in the enum overload.
            if (TSEnumEx.ConvertTo(ref hitmarkName, hitmarkNameString, false))
            {
                Activate(hitmarkName);
            }
        }

        public void Activate(HitmarkNames hitmarkName)
        {
            AttackEntity entity = FindEntity(hitmarkName);
            if (entity == null)
            {
                LogWarning("공격({0})을 찾을 수 없습니다.", hitmarkName.ToLogString());
                return;
            }

            Activate(entity);
        }

        private void Activate(AttackEntity entity)
        {
            // Only an empty owner is filled, so an attack already tied to a character keeps that
            // owner.
            if (entity.Owner == null && Owner != null)
            {
                entity.SetOwner(Owner);
            }

            entity.Activate();
        }

        public void Deactivate(string hitmarkNameString)
        {
            HitmarkNames hitmarkName = HitmarkNames.None;
            if (TSEnumEx.ConvertTo(ref hitmarkName, hitmarkNameString, false))
            {
                Deactivate(hitmarkName);
            }
        }

        public void Deactivate(HitmarkNames hitmarkName)
        {
            // An unknown name does nothing here, without the warning that Activate gives.
            FindEntity(hitmarkName)?.Deactivate();
        }

        public void DeactivateAll()
        {
            for (int i = 0; i < _entities.Count; i++)
            {
                if (_entities[i] != null)
                {
                    _entities[i].Deactivate();
                }
            }
        }

        #endregion

        #region Register

        /// <summary>
        /// Spawns the attack of every hitmark of the owner's skills that has no attack yet.
        /// </summary>
        public void RegisterAll()
        {
            // Refreshing first makes attacks already under this object count as existing, so they
            // are not spawned twice.
            Refresh();

            if (Owner == null || Owner.Skill == null)
            {
                return;
            }

            List<SkillEntity> skills = Owner.Skill.Skills;
            for (int i = 0; i < skills.Count; i++)
            {
                SkillData data = skills[i].Data;
                if (data == null || data.Hitmarks == null)
                {
                    continue;
                }

                for (int j = 0; j < data.Hitmarks.Length; j++)
                {
                    // A hitmark shared by several skills is spawned once, since Register skips
                    // names that FindEntity already finds.
                    Register(data.Hitmarks[j]);
                }
            }
        }

        private void Register(HitmarkNames hitmarkName)
        {
            if (hitmarkName == HitmarkNames.None || FindEntity(hitmarkName) != null)
            {
                return;
            }

            AttackEntity entity = ResourcesManager.SpawnAttackEntity(hitmarkName, transform);
            if (entity == null)
            {
                return;
            }

            entity.SetOwner(Owner);
            // Loads the hitmark and leaves the new attack inactive until it is activated.
            entity.Initialization();
            // The list is not refreshed again inside this loop, so without this Add a later skill
            // with the same hitmark would spawn a second attack.
            _entities.Add(entity);

            LogInfo("공격({0})을 등록합니다.", hitmarkName.ToLogString());
        }

        #endregion

        #region Log

        private void LogInfo(string format, params object[] args)
        {
            Log.Info(LogTags.Attack, StringGetter.ConcatStringWithComma(GetHierarchyName(), format), args);
        }

        private void LogWarning(string format, params object[] args)
        {
            Log.Warning(LogTags.Attack, StringGetter.ConcatStringWithComma(GetHierarchyName(), format), args);
        }

        #endregion
    }
}
