using Lean.Pool;

using BeldeRen;

using UnityEngine.EventSystems;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// 유저 인터페이스 - 캐릭터 연성 강화
    /// </summary>
    public class UCBuffSynergy : TSUIPointerEvent, IPoolable
    {
        /// <summary>
        /// Pool callbacks are empty; no state is reset between uses.
        /// </summary>
        public void OnDespawn()
        {
        }

        public void OnSpawn()
        {
        }
    }
}
