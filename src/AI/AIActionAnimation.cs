/*
 * Sets a configured list of Animator parameters once, when the AI enters this action's state. Each
 * entry is a trigger, a bool or a float, and PerformAction does nothing, so nothing is applied
 * after entry.
 */
using System;
using ObmeRix.Data.Game;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI {
    public class AIActionAnimation : AIAction {
        public enum AnimatorParameterTypes { Trigger, Bool, Float }

        [Serializable]
        public struct AnimatorParameters {
            /// <summary>
            /// Selects which Animator helper is called in OnEnterState and which value field it
            /// reads.
            /// </summary>
            public AnimatorParameterTypes Type;
            public string Name;
            /// <summary>
            /// Read only for Bool entries; FloatValue is read only for Float entries, and Trigger
            /// entries use only Name.
            /// </summary>
            public bool BoolValue;
            public float FloatValue;
        }

        public Animator Animator;
        public AnimatorParameters[] Parameters;

        public override void OnEnterState() {
            base.OnEnterState();
            // Entries are applied in array order. A type matching none of the three branches is
            // skipped.
            for (int i = 0; i < Parameters.Length; i++) {
                if (Parameters[i].Type == AnimatorParameterTypes.Trigger) {
                    Animator.UpdateAnimatorTriggerIfExists(Parameters[i].Name, true);
                } else if (Parameters[i].Type == AnimatorParameterTypes.Bool) {
                    Animator.UpdateAnimatorBoolIfExists(Parameters[i].Name, Parameters[i].BoolValue, true);
                } else if (Parameters[i].Type == AnimatorParameterTypes.Float) {
                    Animator.UpdateAnimatorFloatIfExists(Parameters[i].Name, Parameters[i].FloatValue, true);
                }
            }
        }

        public override void PerformAction() {
        }
    }
}
