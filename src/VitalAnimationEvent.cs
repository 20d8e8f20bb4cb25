/*
 * Finds the Vital of the nearest TSCharacter parent, or failing that of the nearest Projectile
 * parent. Two animation events switch that Vital's invulnerability on and off.
 */
using ObmeRix.Projectiles;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class VitalAnimationEvent : MonoBehaviour
    {
        private Vital _vital;

        private void Awake()
        {
            // Resolved once in Awake; a character parent takes precedence over a projectile.
            TSCharacter owner = this.FindFirstParentComponent<TSCharacter>();
            if (owner != null)
            {
                _vital = owner.MyVital;
            }
            else
            {
                Projectile projectile = this.FindFirstParentComponent<Projectile>();
                if (projectile != null)
                {
                    _vital = projectile.Vital;
                }
            }
        }

        public void CallInvincibleAnimationEvent()
        {
            // _vital stays null when neither parent was found, so these events need one of them
            // above this object.
            _vital.Life.Invulnerable = true;
        }

        public void CallUnInvincibleAnimationEvent()
        {
            _vital.Life.Invulnerable = false;
        }
    }
}
