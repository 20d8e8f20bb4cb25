using BeldeRen;
using UnityEngine;

namespace ObmeRix.Stage
{
    /// <summary>
    /// Locks an arena. Entering the area enables the boundary colliders, and the Character's death
    /// disables them again.
    /// </summary>
    public class BattleTriggerAreaEvent : TriggerAreaEvent
    {
        /// <summary>
        /// Filled from child colliders by AutoGetComponents.
        /// </summary>
        public Collider2D[] BoundaryCollisions; // 경계 충돌체 배열
        public bool DeactivateBoundaryOnInit; // 초기화 시 경계 충돌체 비활성화 여부
        public bool ActivateBoundaryOnEnter; // 트리거 영역 진입 시 경계 충돌체 활성화 여부
        public TSCharacter Character; // 캐릭터

        /// <summary>
        /// 트리거 영역 이벤트 타입을 반환합니다.
        /// </summary>
        public override TriggerAreaEventTypes Type { get { return TriggerAreaEventTypes.Battle; } }

        /// <summary>
        /// Without a Character no death event is registered, so boundaries enabled on entry stay
        /// enabled.
        /// </summary>
        private void OnValidate()
        {
            // 캐릭터가 설정되지 않은 경우 오류 메시지 출력
            if (Character == null)
            {
                Log.Error($"전투 트리거 영역 이벤트에 캐릭터가 설정되지 않았습니다. 캐릭터가 사망 후에 충돌체가 비활성화되지 않습니다.{this.GetHierarchyPath()}");
            }
        }

        public override void AutoGetComponents()
        {
            // 경계 충돌체 컴포넌트들을 자식에서 가져옴
            BoundaryCollisions = this.GetComponentsInOnlyChildren<Collider2D>();
        }

        public override void AutoNaming()
        {

        }

        /// <summary>
        /// 초기화 메서드입니다.
        /// </summary>
        public override void Initialize()
        {
            // 초기화가 안 된 경우에만 실행
            if (IsInitialized == false)
            {
                // 초기화 상태 설정
                base.Initialize();

                // 트리거 이벤트 활성화
                Activate();

                // 초기화 시 경계 충돌체 비활성화 옵션이 활성화된 경우
                if (DeactivateBoundaryOnInit == true)
                {
                    // 경계 충돌체 비활성화
                    DeactivateBoundaryCollisions();
                }
            }
        }

        /// <summary>
        /// 어떠한 영역에 들어왔을 때 호출되는 함수입니다.
        /// </summary>
        public override void OnAreaEnter()
        {
            // 부모 클래스의 OnAreaEnter 메서드 호출
            base.OnAreaEnter();

            // ActivateBoundaryOnEnter가 활성화되어 있는 경우에만 실행
            if (ActivateBoundaryOnEnter == true)
            {
                // 경계 충돌체를 활성화
                ActivateBoundaryCollisions();

                // 캐릭터 사망 이벤트 등록
                RegisterCharacterDeathEvent();

                // 트리거 이벤트 비활성화
                Deactivate();
            }
        }

        /// <summary>
        /// 경계 충돌체를 활성화합니다.
        /// </summary>
        public void ActivateBoundaryCollisions()
        {
            // 경계 충돌체가 null이 아닌 경우에만 실행
            if (BoundaryCollisions != null)
            {
                // Null entries are skipped so one missing collider does not stop the rest.
                for (int i = 0; i < BoundaryCollisions.Length; i++)
                {
                    // 경계 충돌체가 null인 경우에는 넘어감
                    if (BoundaryCollisions[i] == null)
                    {
                        continue;
                    }

                    // 경계 충돌체의 활성화 상태를 true로 설정
                    BoundaryCollisions[i].enabled = true;
                }
            }
        }

        /// <summary>
        /// 캐릭터 사망 이벤트를 등록하는 함수입니다.
        /// </summary>
        private void RegisterCharacterDeathEvent()
        {
            // 캐릭터가 null이 아닌 경우에만 실행
            if (Character != null)
            {
                // 캐릭터의 생명 컴포넌트에서 사망 이벤트에 OnDeath 함수 등록
                Character.MyVital.Life.OnDeath += OnDeath;
            }
        }

        /// <summary>
        /// 캐릭터 사망 이벤트를 등록 해제하는 함수입니다.
        /// </summary>
        private void UnregisterCharacterDeathEvent()
        {
            // 캐릭터가 null이 아닌 경우에만 실행
            if (Character != null)
            {
                // 캐릭터의 생명 컴포넌트에서 사망 이벤트에서 OnDeath 함수 제거
                Character.MyVital.Life.OnDeath -= OnDeath;
            }
        }

        /// <summary>
        /// 캐릭터가 사망했을 때 호출되는 함수입니다.
        /// </summary>
        private void OnDeath()
        {
            // 경계 충돌체 비활성화
            DeactivateBoundaryCollisions();

            // 캐릭터 사망 이벤트 등록 해제
            UnregisterCharacterDeathEvent();
        }

        /// <summary>
        /// 경계 충돌체를 비활성화합니다.
        /// </summary>
        private void DeactivateBoundaryCollisions()
        {
            // 경계 충돌체가 null이 아닌 경우에만 실행
            if (BoundaryCollisions != null)
            {
                // Used both at Initialize, when DeactivateBoundaryOnInit is set, and when the
                // Character dies.
                for (int i = 0; i < BoundaryCollisions.Length; i++)
                {
                    // 경계 충돌체가 null인 경우에는 넘어감
                    if (BoundaryCollisions[i] == null)
                    {
                        continue;
                    }

                    // 경계 충돌체의 활성화 상태를 false로 설정
                    BoundaryCollisions[i].enabled = false;
                }
            }
        }
    }
}
