using System;
using UnityEngine;

namespace ObmeRix.Data.Character
{
    /// <summary>
    /// 능력의 조준 방향. 사용자가 PrimaryMovement(이동 입력)와 CurrentPosition을 넣고 GetCurrentAim으로 방향을 얻습니다.
    /// 입력이 없으면 바라보는 방향을 돌려줍니다.
    /// </summary>
    [Serializable]
    public class TSAim
    {
        /// <summary> 이 크기보다 작은 입력은 입력이 없는 것으로 봅니다. </summary>
        public float MinimumMagnitude = 0.2f;

        /// <summary> 조준에 쓰는 이동 입력 </summary>
        public Vector2 PrimaryMovement { get; set; }

        /// <summary> 조준하는 주체의 현재 위치 </summary>
        public Vector3 CurrentPosition { get; set; }

        /// <summary>
        /// 현재 조준 방향. 크기는 1 이하이며, 입력이 없으면 바라보는 방향(좌 또는 우)입니다.
        /// </summary>
        public Vector2 GetCurrentAim(bool isFacingRight)
        {
            if (PrimaryMovement.magnitude < MinimumMagnitude)
            {
                return isFacingRight ? Vector2.right : Vector2.left;
            }

            return Vector2.ClampMagnitude(PrimaryMovement, 1f);
        }
    }
}
