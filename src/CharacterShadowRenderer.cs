/*
 * Draws a character's shadow from its current sprite, one sorting order behind it. Awake records
 * the shadow's starting local pose, and each Update copies the sprite. While the owner is
 * grounded, Update keeps the shadow parented at that pose. While airborne, the shadow detaches to
 * the ground position and flattens vertically with the distance to obstacles below.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class CharacterShadowRenderer : XBehaviour
    {
        /// <summary>
        /// Raycast reach, and also the distance at which the airborne shadow's height reaches zero.
        /// </summary>
        public float MaxDistance = 2.0f;

        public TSCharacter Owner;
        public SpriteRenderer OriginRenderer;
        public SpriteRenderer ShadowRenderer;
        private Vector3 _shadowPos;
        private Vector3 _shadowAngle;
        private Vector3 _shadowScale;
        private Vector3 _shadowAirPos;
        private Color _shadowColor;

        /// <summary>
        /// Awake dereferences both renderers found here, so they must be assigned before it runs.
        /// </summary>
        public override void AutoGetComponents()
        {
            Owner = this.FindFirstParentComponent<TSCharacter>();
            OriginRenderer = this.FindFirstParentComponent<SpriteRenderer>();
            ShadowRenderer = GetComponent<SpriteRenderer>();
        }

        public override void AutoAddComponents()
        {
            if (ShadowRenderer == null)
            {
                ShadowRenderer = gameObject.AddComponent<SpriteRenderer>();
            }
        }

        public override void AutoSetting()
        {
            ShadowRenderer.sprite = OriginRenderer.sprite;
        }

        public override void AutoNaming()
        {
        }

        private void Awake()
        {
            ShadowRenderer.sprite = OriginRenderer.sprite;
            _shadowPos = this.localPosition;
            _shadowScale = this.localScale;
            _shadowAngle = this.transform.localEulerAngles;
            _shadowColor = ShadowRenderer.color;
            ShadowRenderer.SetSortingLayer(OriginRenderer.sortingLayerName);
            // One below the origin's order so the shadow draws behind the character on the same
            // sorting layer.
            ShadowRenderer.SetSortingOrder(OriginRenderer.sortingOrder - 1);
        }

        private void Update()
        {
            if (ShadowRenderer != null)
            {
                ShadowRenderer.sprite = OriginRenderer.sprite;
            }
            if (Owner != null)
            {
                SetLocalScaleOfCharacter();
            }
        }

        private void SetLocalScaleOfCharacter()
        {
            if (Owner.Controller != null && Owner.Controller.State.IsGrounded)
            {
                transform.SetParent(OriginRenderer.transform);
                localScale = _shadowScale;
                localPosition = _shadowPos;
            }
            else
            {
                // Detached so the shadow stays at the ground position rather than moving with the
                // character's transform.
                transform.SetParent(null);
                position = Owner.GroundPosition + _shadowAirPos;

                Vector3 startPos = Owner.FootPoisition + (Vector3.up * 0.1f);
                RaycastHit2D hit = Physics2D.Raycast(startPos, Vector2.down, MaxDistance, TSLayers.Mask.Obstacles);
                if (hit)
                {
                    float dist = Vector2.Distance(startPos, hit.point);
                    // Example: with MaxDistance 2 and a hit 0.5 below the start, this gives 0.75,
                    // so the height is three quarters of the recorded y scale.
                    float scaleX = 1.0f - dist.SafeDivide(MaxDistance);
                    localScale = new Vector2(_shadowScale.x, _shadowScale.y * scaleX);
                }
                else
                {
                    // With no obstacle within MaxDistance, the shadow is flattened to zero height.
                    localScale = new Vector2(_shadowScale.x, 0);
                }
            }
        }
    }
}
