using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
    /// <summary>
    /// AI 두뇌. 상태(TSAIState) 목록을 가지고, 현재 상태의 동작(AIAction)을 수행한 뒤 전환(TSAITransition)의
    /// 결정(AIDecision)을 평가하는 일을 매 프레임 자신의 Update에서 합니다.
    /// 캐릭터가 전투를 시작하면(OnBattle) ResetBrain으로 첫 상태에 들어가고, 죽으면 Deactivate로 멈춥니다.
    /// 캐릭터들이 일시정지(CharacterManager.Pause)된 동안에는 생각하지 않습니다.
    /// </summary>
    public class TSAIBrain : XBehaviour
    {
        public TSCharacter Owner;                       // AI 소유 캐릭터

        [Tooltip("AI 상태 목록. 첫 상태에서 시작합니다.")]
        public List<TSAIState> States = new List<TSAIState>();

        [Tooltip("참이면 매 프레임 현재 상태를 수행하고 전환을 평가합니다.")]
        public bool BrainActive;

        /// <summary>
        /// 공격 지점. TSActionSetAttackPoint가 정하고, 공격 지점으로 나는 동작과 결정이 읽고 고칩니다.
        /// </summary>
        public Vector3 AttackPosition;

        private AIAction[] _actions = new AIAction[0];
        private AIDecision[] _decisions = new AIDecision[0];
        private bool _isInitialized;

        #region Properties

        public TSAIState CurrentState { get; private set; }

        /// <summary> 현재 상태에 머문 시간(초). 상태에 들어갈 때 0이 됩니다. </summary>
        public float TimeInThisState { get; set; }

        /// <summary> 소유 캐릭터의 목표. 목표는 결정이 캐릭터에 정합니다(SetTarget / ResetTarget). </summary>
        public Transform Target
        {
            get { return Owner != null ? Owner.Target : null; }
        }

        #endregion

        #region Unity

        public override void AutoGetComponents()
        {
            Owner = GetComponentInParent<TSCharacter>();
        }

        /// <summary>
        /// 동작과 결정의 초기화는 캐릭터가 생성될 때 한 번만 합니다.
        /// 스포너가 캐릭터 초기화 전에 정한 값(예: 순찰 경계)을 덮어쓰지 않도록 Awake에서 합니다.
        /// </summary>
        protected void Awake()
        {
            // Like the character's own parts (TSCharacter.SetupComponents), an empty owner slot
            // is filled from the parents.
            if (Owner == null)
            {
                Owner = GetComponentInParent<TSCharacter>();
            }

            Initialization();
        }

        protected void Update()
        {
            if (!BrainActive || CurrentState == null || Owner == null)
            {
                return;
            }

            if (CharacterManager.Instance.IsPause)
            {
                return;
            }

            TimeInThisState += Time.deltaTime;

            CurrentState.PerformActions();

            // A transition may enter another state (or this one again); the new state acts from
            // the next frame.
            if (BrainActive && CurrentState != null)
            {
                CurrentState.EvaluateTransitions();
            }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// 상태에 두뇌를 알리고, 자식의 모든 동작과 결정(하위 결정 포함)을 초기화합니다.
        /// </summary>
        public void Initialization()
        {
            if (_isInitialized)
            {
                return;
            }
            _isInitialized = true;

            if (States == null)
            {
                States = new List<TSAIState>();
            }

            for (int i = 0; i < States.Count; i++)
            {
                if (States[i] != null)
                {
                    States[i].SetBrain(this);
                }
            }

            _actions = GetComponentsInChildren<AIAction>(true);
            for (int i = 0; i < _actions.Length; i++)
            {
                _actions[i].Initialization();
            }

            _decisions = GetComponentsInChildren<AIDecision>(true);
            for (int i = 0; i < _decisions.Length; i++)
            {
                _decisions[i].Initialization();
            }
        }

        #endregion

        #region Brain

        /// <summary>
        /// 두뇌를 켜고 첫 상태에 (다시) 들어갑니다. 캐릭터가 전투를 시작할 때마다 불립니다.
        /// </summary>
        public virtual void ResetBrain()
        {
            Initialization();

            if (CurrentState != null)
            {
                CurrentState.ExitState();
                CurrentState = null;
            }

            BrainActive = true;
            TimeInThisState = 0f;

            if (States.Count == 0 || States[0] == null)
            {
                Log.Warning(LogTags.AI_Transition, "{0}, AI 상태가 없습니다.", this.GetHierarchyName());
                return;
            }

            Log.Info(LogTags.AI_Transition, "{0}, AI를 첫 상태({1})부터 시작합니다.", this.GetHierarchyName(), States[0].StateName);

            CurrentState = States[0];
            CurrentState.EnterState();
        }

        /// <summary>
        /// 현재 상태에서 나오고 두뇌를 끕니다. 캐릭터가 죽을 때 불립니다.
        /// </summary>
        public virtual void Deactivate()
        {
            Log.Info(LogTags.AI_Transition, "{0}, AI를 멈춥니다.", this.GetHierarchyName());

            BrainActive = false;

            if (CurrentState != null)
            {
                TSAIState exitState = CurrentState;
                CurrentState = null;
                exitState.ExitState();
            }
        }

        /// <summary>
        /// 이름이 newStateName인 상태로 전환합니다. 현재 상태와 같은 이름이면 그 상태에서 나왔다가 다시 들어갑니다
        /// (진입마다 하는 일(공격 1회, 반복 횟수 ...)이 다시 일어납니다). 없는 이름이면 현재 상태에 머뭅니다.
        /// </summary>
        public virtual void TransitionToState(string newStateName)
        {
            TSAIState newState = FindState(newStateName);
            if (newState == null)
            {
                Log.Error("{0}, 전환할 AI 상태({1})를 찾을 수 없습니다.", this.GetHierarchyName(), newStateName);
                return;
            }

            Log.Info(LogTags.AI_Transition, "{0}, AI 상태 전환. {1} -> {2}", this.GetHierarchyName(),
                CurrentState != null ? CurrentState.StateName : "None", newState.StateName);

            if (CurrentState != null)
            {
                CurrentState.ExitState();
            }

            CurrentState = newState;
            TimeInThisState = 0f;
            CurrentState.EnterState();
        }

        #endregion

        #region Find

        /// <summary> 이름(앞뒤 공백 무시)이 stateName인 상태. 없으면 null. </summary>
        public TSAIState FindState(string stateName)
        {
            if (string.IsNullOrEmpty(stateName))
            {
                return null;
            }

            string trimmedName = stateName.Trim();
            for (int i = 0; i < States.Count; i++)
            {
                if (States[i] != null && States[i].StateName == trimmedName)
                {
                    return States[i];
                }
            }

            return null;
        }

        /// <summary> 상태들의 동작 중 T 형식인 첫 동작. 없으면 null. </summary>
        public T FindAction<T>() where T : AIAction
        {
            for (int i = 0; i < States.Count; i++)
            {
                if (States[i] == null || States[i].Actions == null)
                {
                    continue;
                }

                for (int j = 0; j < States[i].Actions.Count; j++)
                {
                    T action = States[i].Actions[j] as T;
                    if (action != null)
                    {
                        return action;
                    }
                }
            }

            return null;
        }

        /// <summary> 상태들의 동작 중 T 형식이고 Label이 label인 첫 동작. 없으면 null. </summary>
        public T FindAction<T>(string label) where T : AIAction
        {
            for (int i = 0; i < States.Count; i++)
            {
                if (States[i] == null || States[i].Actions == null)
                {
                    continue;
                }

                for (int j = 0; j < States[i].Actions.Count; j++)
                {
                    T action = States[i].Actions[j] as T;
                    if (action != null && action.Label == label)
                    {
                        return action;
                    }
                }
            }

            return null;
        }

        #endregion
    }
}
