/*
 * Snapshot of a state machine's current and previous states, copied when the event is constructed.
 */
using System;

namespace ObmeRix {
    public struct TSStateChangeEvent<T> where T : struct, IComparable, IConvertible, IFormattable {
        public TSStateMachine<T> TargetStateMachine;
        public T NewState;
        public T PreviousState;

        public TSStateChangeEvent(TSStateMachine<T> stateMachine) {
            TargetStateMachine = stateMachine;
            NewState = stateMachine.CurrentState;
            PreviousState = stateMachine.PreviousState;
        }
    }
}
