/*
 * Throws a drop object with a random force and watches it until it stops, then freezes it and
 * unlocks its owner. Activate makes the body dynamic and the colliders solid, adds the force one
 * frame later and starts a checking coroutine. From then on, each physics step tests for zero
 * vertical speed or a ground hit ahead of GroundPoint. When either stop rule fires, OnCompleted
 * sets IsCompleted, makes the body kinematic and calls Unlock on the owner. Deactivate clears
 * IsCompleted and the extra force values.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// 드랍오브젝트 - 이동기
    /// </summary>
    public class DropObjectMover : XBehaviour
    {
        /// <summary>
        /// Activate zeroes the velocity and the force only arrives a frame later. Without this
        /// wait, the zero-speed test could end the move before the throw starts.
        /// </summary>
        public float CheckDelayTime = 1f;

        public DropObject Owner;
        public Rigidbody2D Body;
        public BoxCollider2D BoxCollider;
        public CircleCollider2D CircleCollider;
        public Transform GroundPoint;

        [Range(0f, 180f)]
        public float MinAngle;
        [Range(0f, 180f)]
        public float MaxAngle;
        public float MinForcePower;
        public float MaxForcePower;

        public bool StopOnVelocityZero;
        public bool StopOnCollision;
        public LayerMask CollisionLayerMask;

        private float _forceAngle;
        private float _forcePower;
        private Vector3 _forceVelocity;

        private Vector3 _velocity;
        private float _distance;

        /// <summary>
        /// Extra force added to MinForcePower and MaxForcePower. It is read when AddRandomForce
        /// runs a frame after Activate, so RefreshForcePower still applies if called before then.
        /// Deactivate resets both to 0.
        /// </summary>
        public float AddMinForcePower { get; set; }
        public float AddMaxForcePower { get; set; }
        public bool IsCompleted { get; private set; }

        public override void AutoGetComponents()
        {
            Owner = GetComponent<DropObject>();
            Body = GetComponent<Rigidbody2D>();
            BoxCollider = GetComponent<BoxCollider2D>();
            CircleCollider = GetComponent<CircleCollider2D>();
            GroundPoint = this.FindTransform("#Point/GroundPoint");
        }

        /// <summary>
        /// Without a GroundPoint child, the object's own transform becomes the origin of the
        /// collision ray.
        /// </summary>
        protected void Awake()
        {
            if (GroundPoint == null)
            {
                GroundPoint = transform;
            }
        }

        public void Activate()
        {
            Log.Info(LogTags.DropObject, "{0}, 드랍오브젝트 이동기를 활성화합니다.", GetHierarchyName());
            InitializeRigidbody();
            InitializeCollider();
            CoroutineNextFrame(AddRandomForce);

            StartXCoroutine(ProcessChecking());
        }

        public void Deactivate()
        {
            IsCompleted = false;
            AddMinForcePower = 0f;
            AddMaxForcePower = 0f;
        }

        public void RefreshForcePower(float minForcePower, float maxForcePower)
        {
            AddMinForcePower = minForcePower;
            AddMaxForcePower = maxForcePower;
        }

        private void InitializeRigidbody()
        {
            if (Body != null)
            {
                Body.bodyType = RigidbodyType2D.Dynamic;
                Body.velocity = Vector2.zero;
                Body.simulated = true;
            }
        }

        private void InitializeCollider()
        {
            if (BoxCollider != null)
            {
                BoxCollider.isTrigger = false;
            }

            if (CircleCollider != null)
            {
                CircleCollider.isTrigger = false;
            }
        }

        private void AddRandomForce()
        {
            if (Body != null)
            {
                _forceAngle = TSRandomEx.Range(MinAngle, MaxAngle);
                // Example: MinForcePower 100, MaxForcePower 200 and both extra values 50 give a
                // power between 150 and 250.
                _forcePower = TSRandomEx.Range(MinForcePower + AddMinForcePower, MaxForcePower + AddMaxForcePower);

                _forceVelocity = _forceAngle.ToVector3() * _forcePower;
                Body.AddForce(_forceVelocity);

                Log.Info(LogTags.DropObject, "{0}, 드랍오브젝트 무작위 힘을 가합니다.", GetHierarchyName());
            }
        }

        private IEnumerator ProcessChecking()
        {
            yield return new WaitForSeconds(CheckDelayTime);

            WaitForFixedUpdate physicsWait = new WaitForFixedUpdate();
            while (true)
            {
                yield return physicsWait;

                if (StopOnVelocityZero == true)
                {
                    // Only the vertical speed is tested, so a body still sliding sideways counts
                    // as stopped.
                    if (Body.velocity.y.IsZero() == true)
                    {
                        Log.Info(LogTags.DropObject, "{0}, 드랍오브젝트의 속도가 0이 되었습니다. Rigidbody를 비활성화합니다.", GetHierarchyName());

                        break;
                    }
                }

                if (StopOnCollision == true)
                {
                    _velocity = Body.velocity.normalized;
                    // The ray covers the distance the body would travel in one physics step. At
                    // speed 5 and a fixed step of 0.02 s, it reaches 0.1 units ahead of
                    // GroundPoint.
                    _distance = Body.velocity.magnitude * Time.fixedDeltaTime;
                    var hit = Physics2D.Raycast(GroundPoint.position, _velocity, _distance, CollisionLayerMask);
                    if (hit == true)
                    {
                        Log.Info(LogTags.DropObject, "{0}, 드랍오브젝트가 충돌했습니다. Rigidbody를 비활성화합니다.", GetHierarchyName());

                        SetPositionOnCollision(hit.point);
                        break;
                    }
                }
            }

            OnCompleted();
        }

        /// <summary>
        /// Places the object so its collider rests on the hit point. For a box with height 0.5 and
        /// offset (0, 0.1), a hit at (2, 0) gives (2, 0.15). A circle is raised by its radius
        /// instead.
        /// </summary>
        private void SetPositionOnCollision(Vector3 hitPosition)
        {
            if (BoxCollider != null)
            {
                position = Vector3.up * BoxCollider.size.y * 0.5f + (hitPosition - (Vector3)BoxCollider.offset);
            }
            else if (CircleCollider != null)
            {
                position = Vector3.up * CircleCollider.radius + (hitPosition - (Vector3)CircleCollider.offset);
            }
        }

        private void OnCompleted()
        {
            Log.Info(LogTags.DropObject, "{0}, 드랍오브젝트의 이동이 완료되었습니다. FV: {1}", GetHierarchyName(), _forceVelocity.ToString());
            IsCompleted = true;

            if (BoxCollider != null)
            {
                BoxCollider.enabled = false;
                BoxCollider.enabled = true;
            }

            if (Body != null)
            {
                Body.bodyType = RigidbodyType2D.Kinematic;
                Body.velocity = Vector2.zero;
            }

            if (Owner != null)
            {
                Owner.Unlock();
            }
        }
    }
}
