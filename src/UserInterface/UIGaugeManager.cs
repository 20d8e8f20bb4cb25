using System.Collections.Generic;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Keeps the gauges of the scene's characters: the pooled world gauges while they are
    /// spawned (they register themselves), the boss bar and the target bar on the HUD.
    /// </summary>
    public class UIGaugeManager : XBehaviour
    {
        private readonly List<UIGauge> _gauges = new List<UIGauge>();

        public HUDGauge HUDBossGauge { get; set; }
        public HUDTargetGauge HUDTargetGauge { get; set; }

        public void Register(UIGauge gauge)
        {
            if (gauge != null && !_gauges.Contains(gauge))
            {
                _gauges.Add(gauge);
            }
        }

        public void Unregister(UIGauge gauge)
        {
            _gauges.Remove(gauge);
        }

        /// <summary>
        /// The spawned gauge linked to vital, or null.
        /// </summary>
        public UIGauge Find(Vital vital)
        {
            if (vital == null)
            {
                return null;
            }

            for (int i = 0; i < _gauges.Count; i++)
            {
                if (_gauges[i] != null && _gauges[i].LinkedVital == vital)
                {
                    return _gauges[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Takes down the boss and target bars, which belong to the characters met before a new
        /// player spawn. The world gauges stay: each belongs to a vital that still points at it,
        /// and leaves this list when it goes back to its pool.
        /// </summary>
        public void Clear()
        {
            if (HUDBossGauge != null)
            {
                HUDBossGauge.Despawn();
            }
            HUDBossGauge = null;

            if (HUDTargetGauge != null)
            {
                HUDTargetGauge.Despawn();
            }
            HUDTargetGauge = null;
        }
    }
}
