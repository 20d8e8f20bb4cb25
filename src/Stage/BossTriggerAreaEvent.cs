using BeldeRen;

namespace ObmeRix.Stage
{
    /// <summary>
    /// Starts the boss spawn when the area is entered, and also on deactivation when
    /// SpawnOnDeactivate is set.
    /// </summary>
    public class BossTriggerAreaEvent : TriggerAreaEvent
    {
        public BossCharacterSpawner Spawner; // 보스 캐릭터 스포너
        /// <summary>
        /// Both spawn paths go through SpawnCharacter, which spawns only when DetermineSpawn
        /// returns true.
        /// </summary>
        public bool SpawnOnDeactivate; // 비활성화될 때 스폰 여부
        public override TriggerAreaEventTypes Type { get { return TriggerAreaEventTypes.Boss; } }

        public override void AutoGetComponents()
        {
            // Takes the first BossCharacterSpawner under the nearest parent StageSystem. Spawner
            // stays unset when there is none.
            StageSystem stageSystem = this.FindFirstParentComponent<StageSystem>();
            if (stageSystem != null)
            {
                Spawner = stageSystem.GetComponentInChildren<BossCharacterSpawner>();
            }
        }

        public override void AutoNaming()
        {
        }

        /// <summary>
        /// 스폰 객체가 null인 경우 오류 로그를 출력합니다.
        /// </summary>
        private void Awake()
        {
            // Only logs. A missing spawner makes SpawnCharacter do nothing.
            if (Spawner == null)
            {
                Log.Error("보스 트리거 영역 이벤트에 보스 스포너가 설정되어있지 않습니다. {0}",
                    this.GetHierarchyPath());
            }
        }

        /// <summary>
        /// 초기화 처리
        /// </summary>
        public override void Initialize()
        {
            // 만약 초기화가 이미 완료된 경우 함수 종료
            if (IsInitialized == true)
            {
                // Repeated calls return early, so Activate runs once.
                return;
            }

            // 부모 클래스의 초기화 처리를 호출
            base.Initialize();

            // 이벤트 활성화
            Activate();
        }

        /// <summary>
        /// 이벤트 비활성화 처리를 합니다.
        /// </summary>
        protected override void Deactivate()
        {
            // Base deactivation runs first, then the optional spawn.
            base.Deactivate();

            // 스폰 여부에 따라 캐릭터 스폰 처리
            if (SpawnOnDeactivate == true)
            {
                SpawnCharacter();
            }
        }

        /// <summary>
        /// 이벤트 발생 시 실행되는 메서드
        /// </summary>
        public override void OnAreaEnter()
        {
            // 상위 클래스의 OnAreaEnter 메서드 호출
            base.OnAreaEnter();

            // 캐릭터 스폰
            SpawnCharacter();
        }

        /// <summary>
        /// 캐릭터 스폰 처리를 합니다.
        /// </summary>
        private void SpawnCharacter()
        {
            // 만약 스폰 객체가 null이 아니라면
            if (Spawner != null)
            {
                // 만약 스폰 조건을 만족한다면
                if (Spawner.DetermineSpawn() == true)
                {
                    // 스폰 시작
                    Spawner.StartSpawn();
                }
            }
        }
    }
}
