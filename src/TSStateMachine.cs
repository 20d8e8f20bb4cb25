using System;
using System.Collections.Generic;

namespace ObmeRix
{
    /// <summary>
    /// 열거형 상태 하나와 직전 상태를 보관하는 상태 머신.
    /// </summary>
    public class TSStateMachine<T> : TSIStateMachine where T : struct, IComparable, IConvertible, IFormattable
    {
        public bool TriggerEvents { get; set; }

        /// <summary> 현재 상태. 처음에는 열거형의 기본값(0)입니다. </summary>
        public T CurrentState { get; protected set; }

        /// <summary> 마지막 ChangeState 직전의 상태. </summary>
        public T PreviousState { get; protected set; }

        public TSStateMachine(bool triggerEvents)
        {
            TriggerEvents = triggerEvents;
        }

        /// <summary>
        /// 상태를 바꿉니다. 같은 상태로 바꾸면 아무 일도 일어나지 않아, 직전 상태가 덮어써지지 않습니다.
        /// </summary>
        public virtual void ChangeState(T newState)
        {
            if (EqualityComparer<T>.Default.Equals(newState, CurrentState))
            {
                return;
            }

            PreviousState = CurrentState;
            CurrentState = newState;
        }

        /// <summary>
        /// 직전 상태로 되돌립니다. 되돌린 뒤의 직전 상태는 되돌리기 전의 현재 상태가 됩니다.
        /// </summary>
        public virtual void RestorePreviousState()
        {
            T current = CurrentState;
            CurrentState = PreviousState;
            PreviousState = current;
        }

        /// <summary> 현재 상태가 state와 같으면 true. </summary>
        public bool Compare(T state)
        {
            return EqualityComparer<T>.Default.Equals(CurrentState, state);
        }

        /// <summary> 현재 상태가 주어진 상태 중 하나라도 같으면 true. 배열이 없거나 비어 있으면 false. </summary>
        public bool Or(params T[] states)
        {
            if (states == null)
            {
                return false;
            }

            for (int i = 0; i < states.Length; i++)
            {
                if (EqualityComparer<T>.Default.Equals(CurrentState, states[i]))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
