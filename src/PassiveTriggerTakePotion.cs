/*
 * Runs the passive whenever the global POTION_EQUIPED event is raised, reporting itself as the
 * TakePotion trigger. Each event goes through TryExecute, which needs the base check, the trigger
 * check type and the conditions to pass before Execute runs.
 */
using BeldeRen;
using UnityEngine;
using ObmeRix.Passive;

namespace ObmeRix
{
    /// <summary>
    /// 포션 사용 시 패시브 트리거
    /// </summary>
    public class PassiveTriggerTakePotion : PassiveTriggerReceiver
    {
        protected override PassiveTriggers Trigger
        {
            get { return PassiveTriggers.TakePotion; }
        }

        protected override void Register()
        {
            base.Register();

            GlobalEvent<PotionNames>.Register(GlobalEventType.POTION_EQUIPED, OnGlobalEvent);
        }

        protected override void Unregister()
        {
            base.Unregister();

            GlobalEvent<PotionNames>.Unregister(GlobalEventType.POTION_EQUIPED, OnGlobalEvent);
        }

        /// <summary>
        /// The potion name is not used, so every equip event is handled the same way.
        /// </summary>
        private void OnGlobalEvent(PotionNames potionName)
        {
            if (TryExecute())
            {
                Execute();
            }
        }

        public override bool TryExecute()
        {
            if (base.TryExecute() == false) { return false; }

            if (Checker.CheckTriggerCheckType() == false) { return false; }

            return CheckConditions(null);
        }
    }
}
