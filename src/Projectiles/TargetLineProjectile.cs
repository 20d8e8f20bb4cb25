/*
 * Shows a two-point textured line from the projectile to TargetPoint and gives it a matching edge
 * collider. After an optional delay, the end point comes from a named position group entry or from
 * an obstacle raycast toward the player. PhysicsUpdate then steps through Textures, playing guide
 * frames at GuideFPS and the remaining frames at FPS. Once the frames run out, it hides the line
 * and the collider. SetCollider detaches the collider from the hierarchy, and Despawn reattaches
 * it.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Profiling;

namespace ObmeRix.Projectiles
{
    public class TargetLineProjectile : Projectile
    {
        //-- Variables
        public LineRenderer LineRenderer = null;
        public EdgeCollider2D Collider = null;
        public Transform TargetPoint = null;
        /// <summary>
        /// Entry 0 is the first frame, and entries 1 through GuideCount are guide frames, so the
        /// array needs more than GuideCount entries.
        /// </summary>
        public Texture[] Textures = null;
        public float DelayTime = 0f;
        public float FPS = 30;
        public float GuideFPS = 8;
        [SerializeField]
        private int animationStep = 0;
        public float GuideCount;
        public bool IsTargetPositionGroup = false;
        public Vector3 ColliderOffset = Vector3.zero;
        private float fpsGuideCounter = 0f;
        private float fpsCounter = 0f;
        /// <summary>
        /// PlayAnimationRenderer runs only while this is true; it turns false after the last frame.
        /// </summary>
        private bool _activate = false;
        public string SpriteFolderPath;

        //-- Unity
        public override void AutoGetComponents()
        {
            base.AutoGetComponents();

            LineRenderer = this.FindComponent<LineRenderer>("Line Renderer");
            FindTextures();
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();
        }

        private void FindTextures()
        {
        }

        //-- Methods
        public override void Initialization()
        {
            base.Initialization();

            // The line stays hidden until StartLine runs, either right away or after DelayTime.
            LineRenderer.enabled = false;
            if (DelayTime > 0f)
            {
                CoroutineNextRealTimer(DelayTime, StartLine);
            }
            else
            {
                StartLine();
            }
        }

        private void StartLine()
        {
            SetTarget();
            ActivateLineRenderer();
            animationStep = 0;
        }

        private void SetTarget()
        {
            LineRenderer.positionCount = 2;
            // The start point is captured once, when the line starts, and does not follow the
            // projectile afterward.
            LineRenderer.SetPosition(0, transform.position);
            Raycast();
        }

        private void Raycast()
        {
            if (IsTargetPositionGroup)
            {
                // If the name does not convert to a HitmarkNames value, or no group is found,
                // TargetPoint keeps whatever position it already had.
                var name = Name.ToString().ConvertTo<HitmarkNames>();
                if (name != HitmarkNames.None)
                {
                    var positionGroup = Singleton<PositionGroupManager>.Instance.Find(name);
                    if (positionGroup != null)
                    {
                        // An Index of 1 reads child 0 of the group.
                        TargetPoint.position = positionGroup.GetChildPosition(Index - 1);
                    }
                }
            }
            else
            {
                var dir = (Singleton<CharacterManager>.Instance.Player.position - transform.position).normalized;
                // The ray is 30 units long and tests only the Obstacles mask. If nothing is hit,
                // TargetPoint is left where it is.
                var hit = Physics2D.Raycast(transform.position, dir, 30f, TSLayers.Mask.Obstacles);
                if (hit)
                {
                    TargetPoint.position = hit.point;
                }
            }
        }

        private void ActivateLineRenderer()
        {
            LineRenderer.SetPosition(1, TargetPoint.position);
            LineRenderer.enabled = true;
            // Textures[0] is shown first; the guide frames begin at index 1.
            LineRenderer.material.SetTexture("_MainTex", Textures[0]);
            // Tile mode is used during the guide phase; PlayAnimationRenderer switches to
            // DistributePerSegment once the guide frames are done.
            LineRenderer.textureMode = LineTextureMode.Tile;
            _activate = true;
            SetCollider();
        }

        public override void PhysicsUpdate()
        {
            if (LineRenderer == null)
                return;

            if (_activate)
                PlayAnimationRenderer();
        }

        private void PlayAnimationRenderer()
        {
            // For example, GuideCount 3 shows frames 1 to 3 at GuideFPS, then continues at FPS
            // from frame 4 onward.
            if (animationStep < GuideCount)
            {
                fpsGuideCounter += Time.deltaTime;

                // With GuideFPS 8, a frame advances every 0.125 s. The counter is reset to 0, not
                // reduced, so any leftover time is dropped.
                if (fpsGuideCounter >= 1 / GuideFPS)
                {
                    ++animationStep;
                    LineRenderer.material.SetTexture("_MainTex", Textures[animationStep]);
                    fpsGuideCounter = 0f;
                }
            }
            else
            {
                fpsCounter += Time.deltaTime;

                if (LineRenderer.textureMode == LineTextureMode.Tile)
                    LineRenderer.textureMode = LineTextureMode.DistributePerSegment;

                if (fpsCounter >= 1 / FPS)
                {
                    ++animationStep;

                    // Running past the last texture hides the line and disables the collider. It
                    // does not despawn the projectile.
                    if (animationStep >= Textures.Length)
                    {
                        LineRenderer.enabled = false;
                        Collider.enabled = false;
                        _activate = false;
                        return;
                    }

                    LineRenderer.material.SetTexture("_MainTex", Textures[animationStep]);
                    fpsCounter = 0f;
                }
            }
        }

        private void SetCollider()
        {
            // The collider is moved to the origin at unit scale, so the points copied from the
            // LineRenderer below are used without any offset or scaling.
            Collider.transform.SetParent(null);
            Collider.transform.position = Vector3.zero;
            Collider.transform.localScale = Vector3.one;

            var points = new Vector2[LineRenderer.positionCount];
            for (int i = 0; i < LineRenderer.positionCount; i++)
            {
                points[i] = LineRenderer.GetPosition(i);
            }
            Collider.points = points;
            Collider.enabled = true;
        }

        public override void Despawn()
        {
            // The collider is reparented here because SetCollider detached it, and it would
            // otherwise stay outside the pooled object.
            Collider.transform.SetParent(transform);
            LineRenderer.enabled = false;
            Collider.enabled = false;
            base.Despawn();
        }
    }
}
