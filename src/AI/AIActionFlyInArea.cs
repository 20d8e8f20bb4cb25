/*
 * Flies the owner along randomised cubic Bezier paths toward points around SpawnPosition, with a
 * pause between flights. OnEnterState builds the four control points and starts one coroutine.
 * Each physics step, the coroutine either waits, ends a flight, or moves the owner one step along
 * the curve. Whenever CharacterFV reports it is processing, the current flight is dropped and a
 * wait begins, and the wait ends with a fresh path from the owner's current position. The
 * coroutine runs until the owner dies. OnExitState resets the shared timers and stops it.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    /// <summary>
    /// 무작위 위치로 비행합니다. 비행이 완료되면 대기 상태가 됩니다.
    /// </summary>
    public class AIActionFlyInArea : AIAction
    {
        /// <summary>
        /// Checked every physics step, and while IsProcessing is true flight is suspended and the
        /// wait timer is held at zero.
        /// </summary>
        public CharacterForceVelocity CharacterFV;
        public bool UseFace;
        public Vector3 SpawnPosition;
        public Vector2 Area;
        /// <summary>
        /// Curve parameter span: t = _elapsedTime / MoveDuration, so a flight lasts MoveDuration /
        /// Speed seconds.
        /// </summary>
        public float MoveDuration;
        /// <summary>
        /// Seconds of fixed time spent hovering between flights, counted only while CharacterFV is
        /// not processing.
        /// </summary>
        public float MoveWaitTime;
        /// <summary>
        /// Scales how fast _elapsedTime advances during flight. For example, MoveDuration 4 and
        /// Speed 2 add 0.04 per step at a 0.02 fixed step, giving 100 steps or 2 seconds.
        /// </summary>
        public float Speed = 2f;
        /// <summary>
        /// Scales the random offset of the first inner control point from the owner's position at
        /// path setup.
        /// </summary>
        public float DistanceFromStart = 6f;
        public float DistanceFromEnd = 3f;

        private Coroutine _movementCoroutine;
        private Vector3 _targetPosition;
        private Vector3 _nextPosition;
        /// <summary>
        /// Bezier control points: start, near-start handle, near-end handle, end.
        /// </summary>
        private readonly Vector3[] _positions = new Vector3[4];
        /// <summary>
        /// Shared by the flight phase (curve progress) and the wait phase (seconds waited), so each
        /// phase change resets it to zero.
        /// </summary>
        private float _elapsedTime;
        private bool _isWaiting = false;

        public override void AutoGetComponents()
        {
            CharacterFV = this.FindFirstParentComponent<CharacterForceVelocity>();
        }

        public override void Initialization()
        {
        }

        public override void OnEnterState()
        {
            // A coroutine kept from before entry is reused rather than started twice, but the path
            // is rebuilt from the current position either way.
            base.OnEnterState();

            SetupTargetPositions();

            if (_movementCoroutine == null)
            {
                _movementCoroutine = StartXCoroutine(ProcessMovement());
            }
        }

        public override void OnExitState()
        {
            base.OnExitState();
            // Clears the state so that re-entering starts in the flight phase at t = 0.
            _targetPosition = Vector3.zero;
            _elapsedTime = 0f;
            _isWaiting = false;

            StopXCoroutine(ref _movementCoroutine);
        }

        /// <summary>
        /// Movement is driven by the coroutine started on entry, not by this per-tick call.
        /// </summary>
        public override void PerformAction()
        {
        }

        private System.Collections.IEnumerator ProcessMovement()
        {
            // The branches are ordered by priority: external processing, then waiting, then end of
            // flight, then a curve step.
            while (Owner.IsAlive)
            {
                if (CharacterFV.IsProcessing)
                {
                    _elapsedTime = 0f;
                    _isWaiting = true;
                }
                else if (_isWaiting)
                {
                    // The wait uses unscaled fixed steps, so MoveWaitTime is not affected by
                    // Speed.
                    _elapsedTime += Time.fixedDeltaTime;

                    if (_elapsedTime > MoveWaitTime)
                    {
                        _elapsedTime = 0f;
                        _isWaiting = false;
                        SetupTargetPositions();
                    }
                }
                else if (_elapsedTime >= MoveDuration)
                {
                    _elapsedTime = 0f;
                    _isWaiting = true;
                }
                else
                {
                    // Each axis is evaluated separately with the same t, which equals a full 3D
                    // cubic Bezier.
                    _nextPosition = new Vector3(
                        CubicBezierCurve(_positions[0].x, _positions[1].x, _positions[2].x, _positions[3].x),
                        CubicBezierCurve(_positions[0].y, _positions[1].y, _positions[2].y, _positions[3].y),
                        CubicBezierCurve(_positions[0].z, _positions[1].z, _positions[2].z, _positions[3].z));

                    // Called before the position is written so it can compare the current x with
                    // the next x.
                    FaceWhileMovement();
                    Owner.position = _nextPosition;

                    _elapsedTime += Time.fixedDeltaTime * Speed;
                }

                yield return new WaitForFixedUpdate();
            }

            // Reached only after the owner dies, so OnEnterState can start a new coroutine later.
            _movementCoroutine = null;
        }

        /// <summary>
        /// Cubic Bezier Curve
        /// </summary>
        /// <param name="a">start</param>
        /// <param name="b">middle</param>
        /// <param name="c">middle</param>
        /// <param name="d">end</param>
        private float CubicBezierCurve(float a, float b, float c, float d)
        {
            // De Casteljau evaluation: three levels of linear interpolation. For example, with
            // a=0, b=4, c=4, d=0 at t=0.5, the first level gives 2,4,2, the second gives 3,3, and
            // the result is 3.
            float t = _elapsedTime.SafeDivide(MoveDuration);

            float e = Mathf.Lerp(a, b, t);
            float f = Mathf.Lerp(b, c, t);
            float g = Mathf.Lerp(c, d, t);

            float h = Mathf.Lerp(e, f, t);
            float i = Mathf.Lerp(f, g, t);

            return Mathf.Lerp(h, i, t);
        }

        private void FaceWhileMovement()
        {
            // Without a target, the owner turns toward its direction of travel, and an unchanged x
            // keeps the current facing.
            if (UseFace)
            {
                if (Owner.Target == null)
                {
                    if (Owner.position.x > _nextPosition.x)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Left);
                    }
                    else if (Owner.position.x < _nextPosition.x)
                    {
                        Owner.Face(TSCharacter.FacingDirections.Right);
                    }
                }
                else
                {
                    Owner.FaceToTarget();
                }
            }
        }

        private void SetupTargetPositions()
        {
            _targetPosition = SpawnPosition + Area.GetVector3Value();

            _positions[0] = Owner.position;
            // Handle ranges per unit of DistanceFromStart: x −1..1, y −0.15..1, z −1..−0.8. With
            // the default of 6, z lands between −6 and −4.8.
            _positions[1] = Owner.position + DistanceFromStart * Random.Range(-1f, 1f) * Vector3.right +
                DistanceFromStart * Random.Range(-0.15f, 1f) * Vector3.up +
                DistanceFromStart * Random.Range(-1, -0.8f) * Vector3.forward;

            // Near-end handle ranges per unit of DistanceFromEnd: x and y −1..1, z 0.8..1, so with
            // the default of 3 it lies 2.4 to 3 units forward of the target.
            _positions[2] = _targetPosition + DistanceFromEnd * Random.Range(-1f, 1f) * Vector3.right +
                DistanceFromEnd * Random.Range(-1f, 1f) * Vector3.up + DistanceFromEnd * Random.Range(0.8f, 1f) * Vector3.forward;
            _positions[3] = _targetPosition;
        }
    }
}
