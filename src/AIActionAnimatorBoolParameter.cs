/*
 * AI action that, each time its state is entered, sets the animator bool parameter named by
 * ParameterName to Value; AutoNaming and PerformAction do nothing.
 */
using UnityEngine;
using UnityEngine.Events;

using ObmeRix.AI;
using BeldeRen;

namespace ObmeRix
{
    public class AIActionAnimatorBoolParameter : AIAction
    {
        public string ParameterName;
        public bool Value;

        public override void AutoNaming()
        {

        }

        public override void PerformAction()
        {

        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            Owner.Animator.UpdateAnimatorBoolIfExists(ParameterName, Value, true);
        }
    }
}
