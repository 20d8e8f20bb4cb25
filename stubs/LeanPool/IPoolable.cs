// Stand-in for Lean.Pool.IPoolable (Lean Pool plugin): components on a pooled clone that are told when the
// clone is spawned from and despawned to its pool.
namespace Lean.Pool
{
    public interface IPoolable
    {
        /// <summary>Called after the clone was placed and activated by a spawn.</summary>
        void OnSpawn();

        /// <summary>Called before the clone is deactivated and stored by a despawn.</summary>
        void OnDespawn();
    }
}
