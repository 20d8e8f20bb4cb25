/*
 * Knocks the owner back when played. It looks up the ForceVelocityAsset named by ForceVelocityName
 * and starts it on the owner's CharacterForceVelocity ability, and does nothing when the owner has
 * no such ability or the asset is not valid.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    public class TSKnockbackFeedback : TSFeedback
    {
        public FVNames ForceVelocityName;
        /// <summary>
        /// Text copy of the name, written by AutoSetting whenever the name is not None.
        /// </summary>
        public string ForceVelocityNameString;

        public override void AutoSetting()
        {
            if (ForceVelocityName != FVNames.None)
            {
                ForceVelocityNameString = ForceVelocityName.ToString();
            }
        }

        private void OnValidate()
        {
            ForceVelocityName.ConvertTo(ForceVelocityNameString);
        }

        protected override void CustomPlayFeedback(Vector3 feedbackPosition, int index, float feedbacksIntensity = 1)
        {
            var forceVelocity = Owner.FindAbility<CharacterForceVelocity>();
            if (forceVelocity != null)
            {
                ForceVelocityAsset findForceVelocity = ScriptableDataManager.FindForceVelocity(ForceVelocityName);
                if (findForceVelocity.IsValid())
                {
                    // A positive x in Owner.DamageDirection sets the right-facing flag; zero or
                    // negative x leaves it false.
                    bool _isRight = Owner.DamageDirection.x > 0;
                    forceVelocity.StartForceVelocity(findForceVelocity, _isRight, this);
                }
            }
        }
    }
}
