/*
 * Reads six action buttons, plays their HUD input animations and casts the skill mapped to each
 * action, then puts that skill into a timed rest during which further casts of it are refused. A
 * skill is resting exactly while it has an entry in _restSkills, which StartRestSkill adds and
 * which is cleared either by the ProcessRestSkill coroutine after its delay or by StopRestSkill
 * when the rest is restarted. ProcessAbility also restarts the rest of the two weapon attack
 * skills when the controller lands or leaves the ground. Initialization must run before input is
 * handled, because it caches the HUD that every button check uses.
 */
using System.Collections;
using System.Collections.Generic;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class CharacterHandleSkill : CharacterAbility
    {
        // Properties
        /// The value of the weapon attack rest time.
        public float WeaponAttackRestTime = 0.2f;

        /// <summary>
        /// Rest length used by the one-argument StartRestSkill, which HandleButtonInput calls after
        /// every successful cast.
        /// </summary>
        public float SkillRestTime = 0.3f;
        /// <summary>
        /// The key marks the skill as resting; the value is the coroutine that will remove that
        /// key, kept so a restart can stop it first.
        /// </summary>
        private Dictionary<SkillNames, Coroutine> _restSkills = new Dictionary<SkillNames, Coroutine>();

        private HUDPlayerCharacter _playerHUD;
        /// <summary>
        /// Overwritten by each HandleButtonInput call, so it only describes the button currently
        /// being handled.
        /// </summary>
        private bool _isButtonDown = false;

        public override Types Type { get { return Types.Skill; } }

        public override CharacterConditions[] BlockingConditionStates
        {
            get
            {
                return new CharacterConditions[]
                {
                    CharacterConditions.Frozen,
                    CharacterConditions.Stunned,
                    CharacterConditions.Grabbed,
                    CharacterConditions.Dead
                };
            }
        }

        public override MovementStates[] BlockingMovementStates
        {
            get
            {
                return new MovementStates[]
                {
                    MovementStates.ConsumingPotion,
                    MovementStates.Dashing,
                    MovementStates.LadderClimbed,
                    MovementStates.LadderClimbing,
                    MovementStates.LedgeClimbing,
                    MovementStates.LedgeHanging
                };
            }
        }

        public override void Initialization()
        {
            base.Initialization();
            // Cached here and dereferenced by InputHUDAnimation on every frame of input.
            _playerHUD = UIManager.Instance.HUDPlayerCharacter;
        }

        protected override void HandleInput()
        {
            // While a main popup is open no button is read at all, so neither HUD animations nor
            // casts happen.
            if (UIManager.Instance.PopupManager.CheckForMainOpenPopups(false))
            {
                return;
            }

            HandleButtonInput(Singleton<TSInputManager>.Instance.AttackButton, ActionNames.Attack);
            HandleButtonInput(Singleton<TSInputManager>.Instance.SubAttackButton, ActionNames.SubAttack);
            HandleButtonInput(Singleton<TSInputManager>.Instance.Cast1Button, ActionNames.Cast1);
            HandleButtonInput(Singleton<TSInputManager>.Instance.Cast2Button, ActionNames.Cast2);
            HandleButtonInput(Singleton<TSInputManager>.Instance.Cast3Button, ActionNames.Cast3);
            HandleButtonInput(Singleton<TSInputManager>.Instance.Cast4Button, ActionNames.Cast4);
        }

        public override void ProcessAbility()
        {
            base.ProcessAbility();

            // Only a weapon attack that is already resting is touched: landing or taking off
            // restarts its rest at WeaponAttackRestTime. For example, a cast at t=0 rests until
            // 0.3, but landing at t=0.25 moves the end to 0.45.
            if (CheckIfSkillRested(SkillNames.MagicalWeaponAttack))
            {
                if (Controller.State.JustGotGrounded)
                {
                    StartRestSkill(SkillNames.MagicalWeaponAttack, WeaponAttackRestTime);
                }

                if (Controller.State.JustGotInAir)
                {
                    StartRestSkill(SkillNames.MagicalWeaponAttack, WeaponAttackRestTime);
                }
            }

            if (CheckIfSkillRested(SkillNames.WeaponAttack))
            {
                if (Controller.State.JustGotGrounded)
                {
                    StartRestSkill(SkillNames.WeaponAttack, WeaponAttackRestTime);
                }

                if (Controller.State.JustGotInAir)
                {
                    StartRestSkill(SkillNames.WeaponAttack, WeaponAttackRestTime);
                }
            }
        }

        private void HandleButtonInput(TSInputButton button, ActionNames actionName)
        {
            InputHUDAnimation(button, actionName);

            // A fresh press sets the flag; otherwise the button continues only while held, so
            // holding it retries the cast every frame.
            if (button.CheckState(ButtonStates.ButtonDown))
            {
                _isButtonDown = true;
            }
            else
            {
                _isButtonDown = false;
                if (!button.CheckState(ButtonStates.ButtonPressed))
                {
                    return;
                }
            }

            // The HUD animation has already played by this point, even when the ability is not
            // authorized.
            if (!AbilityAuthorized)
            {
                return;
            }

            SkillNames skillName = CharacterInfo.Skill.FindName(actionName);
            if (skillName == SkillNames.None)
            {
                return;
            }

            // On a failed cast the warning soliloquy is spawned only on the frame of the fresh
            // press, not on every frame the button is held.
            if (!Owner.Skill.TryCast(skillName, true))
            {
                if (_isButtonDown)
                {
                    SkillEntity skill = Owner.Skill.Find(skillName);
                    if (skill == null) { return; }
                    skill.SpawnWarningSoliloquy();
                }

                return;
            }

            // The rest check runs after TryCast, so a resting skill that TryCast accepts still
            // reaches this point and is logged and refused here.
            if (CheckIfSkillRested(skillName))
            {
                LogWarning("유휴중인 {0} 기술을 사용할 수 없습니다.", skillName.ToLogString());
                return;
            }

            if (CheckIfLockCastUI())
            {
                LogWarning("UI에서 기술을 잠금 중에 있습니다.", skillName.ToLogString());
                return;
            }

            
            Owner.Skill.DoCast(skillName);

            // A successful cast always starts a rest of SkillRestTime, replacing any rest already
            // running for that skill.
            StartRestSkill(skillName);
        }

        private void InputHUDAnimation(TSInputButton button, ActionNames commandName)
        {
            if (button.CheckState(ButtonStates.ButtonDown))
            {
                _playerHUD.SkillCommand.ShowInputAnimation(commandName);
            }

            if (button.CheckState(ButtonStates.ButtonPressed))
            {
                _playerHUD.SkillCommand.ShowInputAnimation(commandName);
            }

            button.CheckState(ButtonStates.ButtonUp);
        }

        /// <summary>
        /// 컷신 상태의 UI 인지를 체크한다.
        /// </summary>
        private bool CheckIfLockCastUI()
        {
            if (UIManager.Instance.LockCast)
            {
                return true;
            }

            return false;
        }

        private bool CheckIfSkillRested(SkillNames skillName)
        {
            // Resting means only that the key is present; the stored coroutine is not inspected.
            if (_restSkills.ContainsKey(skillName))
            {
                return true;
            }

            return false;
        }

        public void StartRestSkill(SkillNames skillName)
        {
            // Stopping first removes any existing key, which keeps the Dictionary.Add call below
            // from failing on a duplicate key.
            StopRestSkill(skillName);

            Coroutine coroutine = StartCoroutine(ProcessRestSkill(skillName, SkillRestTime));

            _restSkills.Add(skillName, coroutine);
        }

        public void StartRestSkill(SkillNames skillName, float restTime)
        {
            StopRestSkill(skillName);

            Coroutine coroutine = StartCoroutine(ProcessRestSkill(skillName, restTime));

            _restSkills.Add(skillName, coroutine);
        }

        private void StopRestSkill(SkillNames skillName)
        {
            // Stopping the coroutine before removing the key means the old coroutine never reaches
            // its own Remove, so it cannot delete the entry for a newer rest.
            if (_restSkills.ContainsKey(skillName))
            {
                if (_restSkills[skillName] != null)
                {
                    StopCoroutine(_restSkills[skillName]);
                }

                _restSkills.Remove(skillName);

                LogInfo("{0} 기술을 사용할 수 있습니다.", skillName.ToLogString());
            }
        }

        /// <summary>
        /// Runs as a Unity coroutine: after waiting restTime seconds it removes its own entry,
        /// which ends the rest.
        /// </summary>
        private IEnumerator ProcessRestSkill(SkillNames skillName, float restTime)
        {
            LogInfo("{0} 기술을 {1}초동안 사용하지 않습니다.", skillName.ToLogString(), restTime.ToSelectString());

            yield return new WaitForSeconds(restTime);

            LogInfo("{0} 기술을 사용할 수 있습니다.", skillName.ToLogString());
            _restSkills.Remove(skillName);
        }

        protected override void LogInfo(string format, params object[] args)
        {
            // The owner's name is joined with a comma in front of the format string before it is
            // logged under the skill tag.
            Log.Info(LogTags.Skill, StringGetter.ConcatStringWithComma(Owner.Name.ToLogString(), format), args);
        }

        protected override void LogWarning(string format, params object[] args)
        {
            Log.Warning(LogTags.Skill, StringGetter.ConcatStringWithComma(Owner.Name.ToLogString(), format), args);
        }
    }

}
