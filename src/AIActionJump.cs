/*
 * AI action that fires the "Jump" animator trigger when its state is entered; PerformAction is
 * empty, so nothing happens per frame.
 */
namespace ObmeRix
{
    using ObmeRix.AI;
    using BeldeRen;

    public class AIActionJump : AIAction
    {
        private const string _jumpAnimationName = "Jump";

        public override void AutoNaming()
        {

        }

        public override void PerformAction()
        {

        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            Owner.Animator.UpdateAnimatorTriggerIfExists(_jumpAnimationName, true);
        }
    }
}
