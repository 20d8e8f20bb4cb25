using ObmeRix.Data;
using ObmeRix.Projectiles;
using ObmeRix.Setting;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 게임을 총괄적으로 관리합니다.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public StageSystem Stage { get; private set; }

        public void SetStage(StageSystem stage)
        {
            this.Stage = stage;
        }

        public void ResetStage()
        {
            this.Stage = null;
        }

        /// <summary>
        /// Runs in Awake so the character manager is reset before any Start uses it.
        /// </summary>
        private void Awake()
        {
            // 게임에 등장하는 캐릭터들을 관리하는 캐릭터 매니저를 리셋합니다.
            Singleton<CharacterManager>.Instance.Reset();
        }

        private void Start()
        {
            // 입력 매니저를 초기화 합니다.
            Singleton<TSInputManager>.Instance.Initialization();
        }

        /// <summary>
        /// Order matters: input is read first, so character and UI logic see this frame's input.
        /// </summary>
        private void Update()
        {
            // 입력 정보를 갱신 합니다.
            Singleton<TSInputManager>.Instance.GetInputState();
            // 캐릭터 매니저의 LogicUpdate를 호출 합니다.
            Singleton<CharacterManager>.Instance.LogicUpdate();

            // Ui 매니저의 Logic 업데이트를 호출 합니다.
            XStaticBehaiour<UIManager>.Instance?.LogicUpdate();
        }

        /// <summary>
        /// Button states are processed only after every Update has read them. Doing it earlier
        /// would drop this frame's presses.
        /// </summary>
        private void LateUpdate()
        {
            // 입력 처리 후 상태를 초기화 합니다.
            Singleton<TSInputManager>.Instance.ProcessButtonStates();
            Singleton<GameSetting>.Instance.Video.RefreshResolutionRate();
        }

        /// <summary>
        /// Characters move before projectiles in each physics step.
        /// </summary>
        private void FixedUpdate()
        {
            // 캐릭터 매니저의 PhysicsUpdate를 호출 합니다.
            Singleton<CharacterManager>.Instance.PhysicsUpdate();

            // ProjectileManager의 PhysicsUpdate 호출
            Singleton<ProjectileManager>.Instance.PhysicsUpdate();
        }
    }
}
