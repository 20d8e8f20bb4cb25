using System;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    [Serializable]
    public class SkillAnimation
    {
        public string AnimationName;

        public SkillNames SkillName;
        public string     SkillNameString;

        /// <summary>
        /// Range clamps values only in the inspector; values set from script are not clamped.
        /// </summary>
        [Range(0f, 1f)]
        public float ReleaseMovableTimeRate = 1.0f; // 이동가능시간의 시간/비율

        [Range(0f, 1f)]
        public float ReleaseFlipableTimeRate = 1.0f; // 방향전환 가능시간 시간/비율

        public float AnimationCooldownOnStop = 0.05f;

        public bool UseEquipmentRenderer; // 장비 렌더러를 사용합니다.
        public bool UseStopByRecast;      // 재사용 대기시간에서 기술을 중단 하고 대기시간을 초기화
        public float WaitTimeForStopByRecast; // UseStopByRecast 기능 사용시, 중단되지 않고 기다리는 시간

        public bool Movable;
        public bool isFlipable;
        public bool IsSequence; // 시퀀스 애니메이션인지
        public int Priority; // 우선순위 (현재 기술 사용시 캐릭터의 애니메이션이 현재 기술과 같다면, 높은 우선순위의 기술만 사용 가능하도록 한다.)

        public virtual void Validate()
        {
            // The name string takes precedence and overwrites the enum.
            TSEnumEx.ConvertTo(ref SkillName, SkillNameString);
        }

        public virtual void Refresh()
        {
            // Unlike the replacement subclass's condition fields, this writes the name even when
            // it is None.
            SkillNameString = SkillName.ToString();
        }
    }
}
