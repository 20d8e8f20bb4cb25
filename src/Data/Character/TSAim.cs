using System;
using UnityEngine;

namespace ObmeRix.Data.Character
{
    /// <summary>
    /// 능력의 조준 방향. 사용자가 PrimaryMovement(이동 입력)와 CurrentPosition을 넣고 GetCurrentAim으로 방향을 얻습니다.
    /// 조준을 끄거나 입력이 없으면 바라보는 방향을 돌려줍니다.
    /// </summary>
    [Serializable]
    public class TSAim
    {
        public enum AimControls
        {
            Off,                // 바라보는 방향만 사용
            PrimaryMovement,    // 이동 입력 방향
        }

        public enum RotationModes
        {
            Free,               // 입력 방향 그대로
            Strict4Directions,  // 상하좌우 중 가장 가까운 방향
            Strict8Directions,  // 8방향 중 가장 가까운 방향
            Horizontal,         // 좌우만
        }

        public AimControls AimControl = AimControls.PrimaryMovement;
        public RotationModes RotationMode = RotationModes.Free;

        /// <summary> 이 크기보다 작은 입력은 입력이 없는 것으로 봅니다. </summary>
        public float MinimumMagnitude = 0.2f;

        /// <summary> 조준에 쓰는 이동 입력 </summary>
        public Vector2 PrimaryMovement { get; set; }

        /// <summary> 조준하는 주체의 현재 위치 </summary>
        public Vector3 CurrentPosition { get; set; }

        /// <summary> 마지막 GetCurrentAim의 결과 </summary>
        public Vector2 CurrentAim { get; private set; }

        /// <summary>
        /// 현재 조준 방향. 크기는 1 이하이며, 조준이 꺼져 있거나 입력이 없으면 바라보는 방향(좌 또는 우)입니다.
        /// </summary>
        public Vector2 GetCurrentAim(bool isFacingRight)
        {
            Vector2 facing = isFacingRight ? Vector2.right : Vector2.left;

            if (AimControl == AimControls.Off || PrimaryMovement.magnitude < MinimumMagnitude)
            {
                CurrentAim = facing;
                return CurrentAim;
            }

            Vector2 aim = Vector2.ClampMagnitude(PrimaryMovement, 1f);
            switch (RotationMode)
            {
                case RotationModes.Strict4Directions:
                    aim = SnapToAngle(aim, 90f);
                    break;
                case RotationModes.Strict8Directions:
                    aim = SnapToAngle(aim, 45f);
                    break;
                case RotationModes.Horizontal:
                    aim = Mathf.Approximately(aim.x, 0f) ? facing : new Vector2(Mathf.Sign(aim.x), 0f);
                    break;
            }

            CurrentAim = aim;
            return CurrentAim;
        }

        /// <summary> step 각도 단위로 가장 가까운 방향의 단위 벡터 </summary>
        private static Vector2 SnapToAngle(Vector2 direction, float step)
        {
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            float snapped = Mathf.Round(angle / step) * step * Mathf.Deg2Rad;
            return new Vector2(Mathf.Cos(snapped), Mathf.Sin(snapped));
        }
    }
}
