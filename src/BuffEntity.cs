using System.Collections;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// One buff on a character. Its stats are added to the character with this buff as their
    /// source, at the buff's level and times its stack, and are taken off when the buff ends. An
    /// instant buff delivers its hitmark once when applied; an over-time buff every second while it
    /// lasts. A buff with a duration ends by itself; a permanent one lasts until it is removed.
    /// </summary>
    public class BuffEntity : XBehaviour
    {
        private const float TICK_INTERVAL = 1f;

        private Coroutine _durationCoroutine;
        private Coroutine _tickCoroutine;
        private int _tick;

        public BuffNames Name { get; private set; }

        public BuffAssetData AssetData { get; private set; }

        public int Level { get; private set; }

        public int Stack { get; private set; }

        /// <summary>
        /// The character that has the buff.
        /// </summary>
        public TSCharacter Owner { get; private set; }

        /// <summary>
        /// What gave the buff (usually the character who cast it).
        /// </summary>
        public Component Source { get; private set; }

        public BuffSystem System { get; private set; }

        public float Duration { get; private set; }

        public float RemainingTime { get; private set; }

        public bool IsPermanent
        {
            get { return Duration <= 0f; }
        }

        public int MaxStack
        {
            get { return Mathf.Max(1, AssetData.MaxStack); }
        }

        public UCBuffItem HUDItem { get; set; }

        /// <summary>
        /// Spawns the buff's prefab under parent; the buff is a bare component, so it is built
        /// directly when no prefab is found.
        /// </summary>
        public static BuffEntity Spawn(BuffNames buffName, Transform parent)
        {
            BuffEntity buff = ResourcesManager.SpawnBuffEntity(buffName, parent);
            if (buff == null)
            {
                buff = ResourcesManager.SpawnBuffEntity(parent);
            }

            if (buff == null)
            {
                GameObject spawned = new GameObject($"BuffEntity({buffName})");
                spawned.transform.SetParent(parent, false);
                buff = spawned.AddComponent<BuffEntity>();
            }
            return buff;
        }

        #region Setup

        public void Setup(BuffSystem system, BuffAssetData assetData, int level, Component source)
        {
            System = system;
            Owner = system.Owner;
            AssetData = assetData;
            Name = assetData.Name;
            Level = Mathf.Max(1, level);
            Stack = 1;
            Source = source;

            ApplyStats();
            StartDuration();

            if (IsInstant(AssetData.Type))
            {
                ApplyHitmark();
            }
            else if (IsOverTime(AssetData.Type) || AssetData.HitmarkAssetData != null)
            {
                StartTick();
            }
        }

        /// <summary>
        /// Applies the buff again: a higher level replaces the level, and the duration starts over.
        /// </summary>
        public void Refresh(int level, Component source)
        {
            Source = source;
            if (level > Level)
            {
                Level = level;
                ApplyStats();
            }

            StartDuration();
        }

        /// <summary>
        /// One more stack, up to MaxStack. False at the maximum.
        /// </summary>
        public bool AddStack()
        {
            if (Stack >= MaxStack)
            {
                return false;
            }

            Stack += 1;
            ApplyStats();
            HUDItem?.SetStackText(Stack, MaxStack);
            return true;
        }

        /// <summary>
        /// Takes the stats back and removes the buff object. Called by the buff system.
        /// </summary>
        public void Release()
        {
            StopXCoroutine(ref _durationCoroutine);
            StopXCoroutine(ref _tickCoroutine);
            RemoveStats();
            Destroy(gameObject);
        }

        #endregion

        #region Stat

        private void ApplyStats()
        {
            if (Owner == null || Owner.Stat == null || AssetData.Stats == null)
            {
                return;
            }

            RemoveStats();

            for (int i = 0; i < AssetData.Stats.Length; i++)
            {
                if (AssetData.Stats[i] == StatNames.None)
                {
                    continue;
                }

                // A runeword's buff holds only ranges; the equipped item holds its roll.
                float value = AssetData.MinStatValues.IsValidArray() ? GameApp.GetSelectedProfile().Inventory.GetEquipedRunewordOptionStatValue(Name) : AssetData.GetStatValue(i, Level);
                Owner.Stat.Add(AssetData.Stats[i], value * Stack, this);
            }
        }

        private void RemoveStats()
        {
            if (Owner == null || Owner.Stat == null || AssetData.Stats == null)
            {
                return;
            }

            for (int i = 0; i < AssetData.Stats.Length; i++)
            {
                if (AssetData.Stats[i] != StatNames.None)
                {
                    Owner.Stat.Remove(AssetData.Stats[i], this);
                }
            }
        }

        #endregion

        #region Duration

        private void StartDuration()
        {
            StopXCoroutine(ref _durationCoroutine);

            Duration = AssetData.MinDuration > 0f ? GameApp.GetSelectedProfile().Inventory.GetEquippedLegendaryOptionDuration(Name) : AssetData.GetDuration(Level);
            RemainingTime = Duration;

            if (!IsPermanent)
            {
                _durationCoroutine = StartXCoroutine(ProcessDuration());
            }
        }

        private IEnumerator ProcessDuration()
        {
            while (RemainingTime > 0f)
            {
                yield return null;
                RemainingTime -= Time.deltaTime;
                HUDItem?.SetBuffDuration(RemainingTime.SafeDivide01(Duration), RemainingTime);
            }

            RemainingTime = 0f;
            _durationCoroutine = null;

            System.Remove(this);
        }

        #endregion

        #region Hitmark

        private static bool IsInstant(BuffTypes type)
        {
            return type == BuffTypes.InstantDamage || type == BuffTypes.InstantHeal || type == BuffTypes.InstantRestore;
        }

        private static bool IsOverTime(BuffTypes type)
        {
            return type == BuffTypes.HealOverTime || type == BuffTypes.RestoreOverTime;
        }

        private void StartTick()
        {
            StopXCoroutine(ref _tickCoroutine);
            _tick = 0;
            _tickCoroutine = StartXCoroutine(ProcessTick());
        }

        private IEnumerator ProcessTick()
        {
            var wait = new WaitForSeconds(TICK_INTERVAL);
            while (true)
            {
                yield return wait;
                _tick += 1;
                ApplyHitmark();
            }
        }

        /// <summary>
        /// Delivers the buff's hitmark to its owner, computed from the caster's stats at the buff's
        /// level, stack and tick.
        /// </summary>
        private void ApplyHitmark()
        {
            HitmarkAssetData hitmarkData = AssetData.HitmarkAssetData;
            if (hitmarkData == null || Owner == null || Owner.MyVital == null || !Owner.MyVital.IsAlive)
            {
                return;
            }

            DamageCalculator calculator = new DamageCalculator
            {
                HitmarkAssetData = hitmarkData,
                Attacker = Source as TSCharacter,
                Stack = Stack,
                Tick = _tick,
            };
            calculator.SetLevel(Level);
            calculator.SetTargetVital(Owner.MyVital);
            calculator.SetTargetVitalCollider(Owner.MyVital.Collider);
            calculator.Compute();

            if (calculator.DamageResults == null)
            {
                return;
            }

            for (int i = 0; i < calculator.DamageResults.Count; i++)
            {
                Owner.MyVital.TakeDamage(calculator.DamageResults[i]);
            }
        }

        #endregion
    }
}
