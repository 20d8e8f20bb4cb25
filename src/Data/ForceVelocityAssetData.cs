using System;
using UnityEngine;

namespace ObmeRix.Data
{
    [Serializable]
    public class ForceVelocityAssetData : IData<int>
    {
        /// <summary>
        /// Editor-side flag; ParseData resets it to false and Clone leaves it at its default.
        /// </summary>
        public bool IsChangingAsset;

        public FVNames Name;                                    // 이름
        public FVTargets Target;                                // 대상
        public FVMotions Motion;                                // 종류 (속도 또는 힘)
        public FVDirections Direction;                          // 목표의 특정 방향
        public FVDestinations Destination;                      // 목표 근처 지정 위치
        public Vector3 DestinationOffset;                       // 위치 차이

        public int Priority;								    // 우선순위

        public float ForceDuration;                             // 강제 이동 유지 시간

        [Tooltip("수평 이동을 입력해야만 강제이동을 적용합니다.")]
        public bool IsRequireHorizontalInput;               // 수평 이동을 입력해야만 적용

        public bool IsAvoidFalling;						        // 추락을 회피하기 위해 오브젝트 밖으로 밀려날 경우 강제 이동 중지
        public bool IsStopWhenForceXIsZero;				        // F.Vector.x 값이 0이면 강제 이동 중지
        public bool IsStopWhenForceYIsZero;				        // F.Vector.y 값이 0이면 강제 이동 중지
        public bool IsStopAtEndOfDuration;				        // 강제 이동 유지 시간 종료 후 강제 이동 중지
        public bool IsStopWhenGrounded;                         // 착지하면 강제 이동 중지
        public bool IsStopOnArrive;						        // 목표 위치에 도착 했을때 멈춤
        public bool IsStopOnArriveX;					        // 목표 위치에 도착했을때 X위치에서 멈춤
        public bool IsResetVelocityOnStop;				        // 강제 이동 중지시 Velocity 값 초기화
        public bool IsStopGrabOnStop;                           // 강제 이동 종료시 잡기 중지
        public GameObject VFXOnStop;                            // 강제 이동 종료시 VFX 생성

        [Tooltip("목표 지점과의 거리가 도착 거리보다 적다면 도착헀다고 판단합니다.")]
        public float ArriveDistance = 1.0f;		                // 도착 거리

        public float GravityMultiplier = 1.0f;                  // 강제 이동 중 중력값 계산에 사용하는 배율

        public bool InvincibleWhileFV;                          // 강제 이동 중 무적
        public bool InvincibleForCollideWhileFV;                // 강제 이동 중 충돌 무적

        [Tooltip("강제 이동 중 캐릭터 반전을 무시합니다.")]
        public bool IgnoreFlipWhileForce;                       // 강제 이동 중 캐릭터 반전 무시

        [Tooltip("강제 이동 중 방향키 입력으로 인한 이동을 무시합니다.")]
        public bool IgnoreMovementByInputWhileForce;            // 강제 이동 중 방향키 입력으로 인한 이동 무시
        public FaceTypes FaceOnStart;                           // 강제 이동 시작시 캐릭터 방향 전환
        public FaceTypes FaceWhileMove;                         // 강제 이동 중 캐릭터 방향 전환
        public FaceTypes FaceOnEnd;                             // 강제 이동 종료시 캐릭터 방향 전환

        public bool IgnoreTargetOfPositionY;                    // 강제 이동의 Y 위치는 대상으로 하지 않음
        public float TargetToForce;                             // 목표를 향해 이동시 곱해줄 값
        /// <summary>
        /// Range limits only the inspector slider; values set from code are not clamped.
        /// </summary>
        [Range(-300, 300)]
        public float ForceX;                                    // 강제 이동 X 증분
        [Range(-100, 100)]
        public float ForceY;                                    // 강제 이동 Y 증분
        public bool ApplyGravity;                               // 강제 이동 중 중력 적용
        public bool FlyingCharacterIgnoreGravity;               // 강제 이동 중 비행 캐릭터일 경우 중력 무시

        [Tooltip("목표와의 거리가 멀수록 힘이 커집니다.")]
        public bool IsApplyForceProportionalToDistanceFromTarget; // 목표 위치에서 떨어진 거리에 비례하여 힘 값 적용

        [Tooltip("수평 입력값에 따라 X 방향을 전환합니다.")]
        public bool ApplyDirectionXByHorizontalInput;           // 수평 입력값에 따라 X 방향 전환

        public float JumpHeight;                                // 이동 중 최대하는 최대 높이 (해당 값이 0 초과일 시 Y는 사용하지 않음)

        [Tooltip("지연 시간이 지난 후에 목표의 위치를 재설정합니다.")]
        public float DelayTimeSetTargetPositionAgain;           // 지연 시간이 지난 후에 목표의 위치를 재설정
        public AnimationCurve ForceCurve;                       // 강제 이동 커브
        /// <summary>
        /// NonSerialized, so it is never saved with the asset, and Clone leaves it null.
        /// </summary>
        [NonSerialized]
        public object Source;

        #region Property

        public int TID => BitConvert.Enum32ToInt(Name);

        #endregion Property

        /// <summary>
        /// Returns the same value as TID, so assets that share a Name share a key.
        /// </summary>
        public int GetKey()
        {
            return BitConvert.Enum32ToInt(Name);
        }

        /// <summary>
        /// Only clears IsChangingAsset; no other field is parsed.
        /// </summary>
        public void ParseData()
        {
            IsChangingAsset = false;
        }

        public void OnLoadData()
        {
        }

        /// <summary>
        /// Copies field by field into a new object. VFXOnStop and ForceCurve are references, so the
        /// clone shares them and editing its curve changes the original too.
        /// </summary>
        public ForceVelocityAssetData Clone()
        {
            var data = new ForceVelocityAssetData
            {
                Name = Name,
                Target = Target,
                Motion = Motion,
                Destination = Destination,
                Direction = Direction,
                DestinationOffset = DestinationOffset,
                Priority = Priority,
                ForceDuration = ForceDuration,
                IsRequireHorizontalInput = IsRequireHorizontalInput,
                IsAvoidFalling = IsAvoidFalling,
                IsStopWhenForceXIsZero = IsStopWhenForceXIsZero,
                IsStopWhenForceYIsZero = IsStopWhenForceYIsZero,
                IsStopAtEndOfDuration = IsStopAtEndOfDuration,
                IsStopWhenGrounded = IsStopWhenGrounded,

                IsResetVelocityOnStop = IsResetVelocityOnStop,
                IsStopGrabOnStop = IsStopGrabOnStop,
                VFXOnStop = VFXOnStop,

                IsStopOnArrive = IsStopOnArrive,
                IsStopOnArriveX = IsStopOnArriveX,
                ArriveDistance = ArriveDistance,
                ApplyGravity = ApplyGravity,
                FlyingCharacterIgnoreGravity = FlyingCharacterIgnoreGravity,
                IsApplyForceProportionalToDistanceFromTarget = IsApplyForceProportionalToDistanceFromTarget,
                ApplyDirectionXByHorizontalInput = ApplyDirectionXByHorizontalInput,

                GravityMultiplier = GravityMultiplier,
                InvincibleWhileFV = InvincibleWhileFV,
                InvincibleForCollideWhileFV = InvincibleForCollideWhileFV,
                IgnoreFlipWhileForce = IgnoreFlipWhileForce,
                IgnoreMovementByInputWhileForce = IgnoreMovementByInputWhileForce,

                TargetToForce = TargetToForce,
                IgnoreTargetOfPositionY = IgnoreTargetOfPositionY,
                FaceOnStart = FaceOnStart,
                FaceWhileMove = FaceWhileMove,
                FaceOnEnd = FaceOnEnd,
                ForceX = ForceX,
                ForceY = ForceY,
                JumpHeight = JumpHeight,
                ForceCurve = ForceCurve,
                DelayTimeSetTargetPositionAgain = DelayTimeSetTargetPositionAgain
            };

            return data;
        }
    }
}
