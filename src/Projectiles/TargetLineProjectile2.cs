/*
 * Aims a stretched beam sprite at the player each time the object is enabled. It sizes the middle
 * renderer, places the start and end caps, and sizes the attack box to the distance. OnDisabled
 * puts the middle renderer back to a fixed square size.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.Profiling;

namespace ObmeRix.Projectiles
{
    public class TargetLineProjectile2 : Projectile
    {
        //-- Variables
        public BoxCollider2D AttackCollider = null;
        /// <summary>
        /// This value serves as the height of the middle sprite, the minimum offset of the caps,
        /// and the minimum length of the collider.
        /// </summary>
        public float LineSize = 3.55555f;
        public float AttackHeight = 0.4f;
        public SpriteRenderer StartRenderer = null;
        public SpriteRenderer EndRenderer = null;

        private float _distanceToTarget = 0f;

        //-- Unity
        public override void AutoGetComponents()
        {
            base.AutoGetComponents();

            StartRenderer = this.FindComponent<SpriteRenderer>("Renderer/Start Renderer");
            EndRenderer = this.FindComponent<SpriteRenderer>("Renderer/End Renderer");

            var attackArea = GetComponentInChildren<AttackAreaEntity>();
            if (attackArea != null)
            {
                AttackCollider = attackArea.GetComponent<BoxCollider2D>();
            }
        }

        //-- Methods
        protected override void OnEnabled()
        {
            base.OnEnabled();
            // The aim and size are computed only on enable; they are not updated while the beam is
            // active.
            Raycast();
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            Renderer.size = new Vector2(3.555555f, 3.555555f);
        }

        private void Raycast()
        {
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                var target = Singleton<CharacterManager>.Instance.Player.position;
                var dir = (target - position).normalized;

                SetDirection(dir);

                _distanceToTarget = Vector2.Distance(position, target);

                // For example, at distance 10 with LineSize 3.55555, the middle is 6.44445 wide
                // and centred at x 5. At distances up to LineSize its width is 0.
                Renderer.size = new Vector2(Mathf.Max(0, _distanceToTarget - LineSize), LineSize);
                Renderer.transform.localPosition = new Vector3(_distanceToTarget * 0.5f, 0f);
                // The caps sit at minus and plus half the distance, and never closer than half of
                // LineSize. At distance 10 that is -5 and 5.
                StartRenderer.transform.localPosition = new Vector3(-Mathf.Max(LineSize * 0.5f, _distanceToTarget * 0.5f), 0f);
                EndRenderer.transform.localPosition = new Vector3(Mathf.Max(LineSize * 0.5f, _distanceToTarget * 0.5f), 0f);

                // The attack box spans the full distance and starts at the origin, but it is never
                // shorter than LineSize.
                if (_distanceToTarget > LineSize)
                {
                    AttackCollider.size = new Vector2(_distanceToTarget, AttackHeight);
                    AttackCollider.transform.localPosition = new Vector3((_distanceToTarget) * 0.5f, 0f);
                }
                else
                {
                    AttackCollider.size = new Vector2(LineSize, AttackHeight);
                    AttackCollider.transform.localPosition = new Vector3(LineSize * 0.5f, 0f);
                }

                // Rotate adds to the transform's existing rotation, and this runs on every enable.
                transform.Rotate(Vector3.forward, ((Vector2)position).ToAngle(target));
            }
        }
    }
}
