/*
 * Player animation on top of CharacterAnimator. The damage reaction can interrupt a blocking cast
 * when forced. Spawn and teleport states block character input on entry and unblock it on exit,
 * and their entry plays the teleport sound. Ending a basic-category skill turns off the Weapon1
 * layer, and an airborne damage of type 1 stops a specific forced velocity when its state exits.
 */
using UnityEngine;

using BeldeRen;
using ObmeRix.Data;

namespace ObmeRix
{
    public class PlayerCharacterAnimator : CharacterAnimator
    {
        /// <summary>
        /// Unlike the monster version there are no super-armor or dash gates. A forced hit during a
        /// blocking cast stops the skill animation and then triggers the damage. An unforced hit
        /// resets the trigger and is refused.
        /// </summary>
        public override bool PlayDamageAnimation(bool isForce)
        {
            if (!_owner.IsAlive)
            {
                _animator.ResetTrigger(ANIMATOR_DAMAGE_PARAMETER_ID);
                return false;
            }

            if (IsDamaging || IsTurning)
            {
                return false;
            }

            if (IsCasting && IsBlockingDamageAnimationWhileCast)
            {
                if (isForce)
                {
                    OnStopSkillAnimationExtern();
                }
                else
                {
                    _animator.ResetTrigger(ANIMATOR_DAMAGE_PARAMETER_ID);
                    return false;
                }
            }

            if (TSAnimatorEx.UpdateAnimatorTrigger(_animator, ANIMATOR_DAMAGE_PARAMETER_ID, AnimatorParameters))
            {
                IsDamaging = true;
            }

            return true;
        }

        /// <summary>
        /// The block set here is lifted only by the matching exit handler below.
        /// </summary>
        protected override void OnAnimatorSpawnStateEnter()
        {
            base.OnAnimatorSpawnStateEnter();

            // 텔레포트 입력 불가
            Singleton<Setting.GameSetting>.Instance.Input.BlockCharacterInput();

            // SFX
            SingletonMonoBehaviour<Audio.AudioManager>.Instance.PlaySFXOneShot(SoundNames.MagicSwordman_Teleport, position);
        }

        protected override void OnAnimatorSpawnStateExit()
        {
            base.OnAnimatorSpawnStateExit();

            // 텔레포트 입력 가능
            Singleton<Setting.GameSetting>.Instance.Input.UnblockCharacterInput();
        }

        protected override void OnAnimatorTeleportStateEnter()
        {
            base.OnAnimatorTeleportStateEnter();

            // 텔레포트 입력 불가
            Singleton<Setting.GameSetting>.Instance.Input.BlockCharacterInput();

            // SFX
            SingletonMonoBehaviour<Audio.AudioManager>.Instance.PlaySFXOneShot(SoundNames.MagicSwordman_Teleport, position);
        }

        protected override void OnAnimatorTeleportStateExit()
        {
            base.OnAnimatorTeleportStateExit();

            // 텔레포트 입력 가능
            Singleton<Setting.GameSetting>.Instance.Input.UnblockCharacterInput();
        }

        /// <summary>
        /// Looks up a clone of the skill's data by name. Only a valid entry in the Basic category
        /// drops the Weapon1 layer.
        /// </summary>
        protected override void OnStopSkillAnimation(SkillAnimation skillAnimation)
        {
            base.OnStopSkillAnimation(skillAnimation);

            if (skillAnimation.SkillName != SkillNames.None)
            {
                SkillData data = JsonDataManager.FindSkillDataClone(skillAnimation.SkillName);
                if (DataValidator.IsValid(data) &&
                    data.Category == SkillCategories.Basic)
                {
                    SetLayerWeight(PlayerCharacterAnimatorLayers.Weapon1, false);
                }
            }
        }

        protected override void OnAnimatorDamageStateExit()
        {
            base.OnAnimatorDamageStateExit();

            // Damage type 1 while airborne. The PlayerPowerfulDamage forced velocity is stopped so
            // it does not continue after the damage state ends.
            if (_damageTypeIndex == 1 && !_owner.Controller.State.IsGrounded)
            {
                CharacterForceVelocity forceVelocity = _owner.FindAbility<CharacterForceVelocity>();
                if (forceVelocity != null)
                {
                    forceVelocity.StopForceVelocity(FVNames.PlayerPowerfulDamage);
                }
            }
        }
    }
}
