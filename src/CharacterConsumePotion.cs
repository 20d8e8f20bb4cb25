/*
 * Lets the character drink its first-slot potion when that button is pressed. Pressing the button
 * runs the checks in TryConsumePotion and TryConsume, then ConsumePotion, which starts the
 * drinking animation and heals partway through it. After that the stock count drops and a HUD
 * cooldown starts. The field _potionCooldownCoroutine is non-null while that cooldown runs, and it
 * blocks further use until the coroutine clears it. The animation timings are worked out in
 * Initialization from frame counts and a sample rate, so that method has to run before the first
 * press.
 */
using System.Collections;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;
using ObmeRix.Feedbacks;
using UnityEngine;
namespace ObmeRix
{
    public class CharacterConsumePotion : CharacterAbility
    {
        #region Fields

        public TSCharacterHorizontalMovement HorizontalMovement;
        /// <summary>
        /// Sample rate of the drinking clip, in frames per second; it divides both frame values
        /// below.
        /// </summary>
        public float ConsumeAnimationSamples;
        /// <summary>
        /// Frame at which the potion takes effect, e.g. frame 15 at 60 samples gives a 0.25 s
        /// delay.
        /// </summary>
        public float ConsumeAnimationFrameIndex;
        /// <summary>
        /// Total frames of the clip, e.g. 30 frames at 60 samples keeps the character locked for
        /// 0.5 s.
        /// </summary>
        public float ConsumeAnimationFrameCount;

        /// <summary> 물약 사용 피드백 </summary>
        public TSFeedbacks ApplyFeedbacks;

        /// <summary>
        /// Length of the cooldown in seconds; the HUD progress is measured as elapsed time divided
        /// by this value.
        /// </summary>
        public float CooldownTime = 1f;

        private VCharacterPotion _potionInfo;
        private float _animationDuration;
        private float _applyDelayTime;
        /// <summary>
        /// Non-null while a cooldown coroutine is running; TryConsumePotion rejects every press
        /// until this is cleared.
        /// </summary>
        private Coroutine _potionCooldownCoroutine;
        private HUDPlayerCharacter _playerHUD;

        #endregion

        #region Variable

        public override CharacterAbility.Types Type
        {
            get { return CharacterAbility.Types.ConsumePotion; }
        }

        /// <summary>
        /// Looks up the HUD from UIManager each time it is read, so a null result means no cooldown
        /// is tracked.
        /// </summary>
        public HUDPlayerCharacter PlayerHUD
        {
            get
            {
                _playerHUD = UIManager.Instance.HUDPlayerCharacter;
                return _playerHUD;
            }
        }

        public override MovementStates[] BlockingMovementStates
        {
            get
            {
                // A new array is built each time this is read; the list is a superset of the
                // states that block drinking.
                return new MovementStates[]{
                    MovementStates.Falling,
                    MovementStates.Jumping,
                    MovementStates.Dashing,
                    MovementStates.Attack,
                    MovementStates.LadderClimbed,
                    MovementStates.LadderClimbing,
                    MovementStates.LedgeClimbing,
                    MovementStates.LedgeHanging};
            }
        }

        public override CharacterConditions[] BlockingConditionStates
        {
            get
            {
                return new CharacterConditions[]{
                    CharacterConditions.Frozen,
                    CharacterConditions.Grabbed,
                    CharacterConditions.Stunned};
            }
        }

        #endregion

        #region Unity

        public override void AutoGetComponents()
        {
            HorizontalMovement = GetComponent<TSCharacterHorizontalMovement>();
        }

        public override void Initialization()
        {
            base.Initialization();

            if (ProfileInfo != null)
            {
                _potionInfo = ProfileInfo.Potion;
            }

            // Drinking lock time = frame count / samples, e.g. 30 / 60 = 0.5 s. ResetConsuming is
            // scheduled after this time.
            _animationDuration = ConsumeAnimationFrameCount.SafeDivide(ConsumeAnimationSamples);
            LogInfo($"물약 사용 능력을 초기화합니다. 사용 애니메이션 재생 시간을 설정합니다. {_animationDuration}");
        }

        #endregion

        #region Input & Access

        protected override void HandleInput()
        {
            if (TSInputManager.Instance.Potion1Button.State.CurrentState == ButtonStates.ButtonDown)
            {
                if (TryConsumePotion())
                {
                    // These run in this order, so the cooldown coroutine reads the stock count
                    // after it has been reduced by one.
                    ConsumePotion(_potionInfo.Potion1Name);
                    _potionInfo.UsePotion1Count();
                    StartPotion1Cooldown();
                }
            }
        }

        /// <summary>
        /// 물약을 소모하기 전에 물약이 소모 가능한지 모든 조건을 판별합니다.
        /// </summary>
        private bool TryConsumePotion()
        {
            // The cooldown check comes first, so a press during cooldown only shows the "not yet"
            // line, whatever the stock.
            if (_potionCooldownCoroutine != null)
            {
                UIManager.Instance.SpawnSoliloquy(SoliloquyTypes.CanNotUsedYet);
                return false;
            }

            // The stock check is skipped when there is no profile.
            if (ProfileInfo != null)
            {
                if (ProfileInfo.Potion.Potion1Count <= 0)
                {
                    UIManager.Instance.SpawnSoliloquy(SoliloquyTypes.LackOfPotion);
                    return false;
                }
            }

            if (!TryConsume(_potionInfo.Potion1Name))
            {
                return false;
            }

            return true;
        }

        private bool TryConsume(PotionNames potionName)
        {
            if (potionName == PotionNames.None)
            {
                LogWarning($"물약이 설정되지 않아 소모할 수 없습니다.");
                return false;
            }

            if (!AbilityAuthorized)
            {
                return false;
            }

            // A press that the joystick is using for UI movement is ignored.
            if (TSInputManager.Instance.TryJoystickUIMoveButton())
            {
                return false;
            }

            if (Owner.CharacterAnimator.IsConsumingPotion)
            {
                LogWarning("물약 소모 애니메이션이 재생중이라 물약이 소모할 수 없습니다.");
                return false;
            }

            if (Owner.CharacterAnimator.IsDamaging)
            {
                LogWarning("피격 애니메이션이 재생중이라 물약이 소모할 수 없습니다.");
                return false;
            }

            // At full life, a potion can only be drunk if the EndlessGlass skill is found;
            // otherwise a line about the potion is shown and the press is refused.
            if (Owner.MyVital.MaxLife == Owner.MyVital.CurrentLife)
            {
                var skill = Owner.Skill.Find(SkillNames.EndlessGlass);
                if (skill == null)
                {
                    UIManager.Instance.SpawnSoliloquy(SoliloquyTypes.LackHealingPotion);
                    return false;
               }
            }

            return true;
        }

        private void ConsumePotion(PotionNames potionName)
        {
            // Movement is locked and the timer that ends the animation starts before the heal is
            // scheduled. The end of the animation is therefore timed from the press, not from the
            // heal.
            PlayAbilityStartFeedbacks();

            StartConsuming();

            _applyDelayTime = GetApplyDelayTime();

            // A zero or NaN delay applies the heal right away instead of scheduling it.
            if (_applyDelayTime.IsNaN() || _applyDelayTime.IsZero())
            {
                ApplyPotion(potionName);
                return;
            }

            CoroutineNextTimer(_applyDelayTime, () =>
            {
                ApplyPotion(potionName);
            });
        }

        private float GetApplyDelayTime()
        {
            // Either value being zero gives no delay, and it also avoids dividing by zero.
            if (ConsumeAnimationFrameIndex.IsZero())
            {
                return 0f;
            }

            if (ConsumeAnimationSamples.IsZero())
            {
                return 0f;
            }

            return ConsumeAnimationFrameIndex.SafeDivide(ConsumeAnimationSamples);
        }

        private void ApplyPotion(PotionNames potionName)
        {
            // The potion's values come from a cloned data entry; invalid data skips the whole
            // effect, including the feedbacks and the sound.
            PotionData potionData = JsonDataManager.FindPotionDataClone(potionName);

            if (!potionData.IsValid())
            {
                return;
            }

            // The heal comes after a delay, so the owner may have died meanwhile. In that case
            // nothing is applied.
            if (!Owner.IsAlive)
            {
                return;
            }

            // Healing happens only below full life. The event, feedbacks and sound below still
            // play at full life, e.g. with EndlessGlass.
            if (Owner.CurrentLife < Owner.MaxLife)
            {
                var healRate = Owner.Stat.FindValue(StatNames.LifeRecoveryMultiplicationRate);
                // Example: MaxLife 200, FixedHealValue 30, healRate 1.2, InstantHealRate 0.1 and
                // HealRate 0.25 give fixed 36 and ratio 20. The two are applied together as 56,
                // and 60 more is spread over HealDuration.
                float fixedAmount = potionData.FixedHealValue * healRate;
                // The ratio part scales with maximum life only; the recovery multiplier is not
                // applied to it.
                float ratioAmount = potionData.InstantHealRate * Vital.MaxLife;
                float totalAmount = Vital.MaxLife * potionData.HealRate * healRate;

                Log.Info(LogTags.Potion, "물약을 통해 회복합니다." +
                               $" 고정 회복:{fixedAmount.ToSelectString()} + {ratioAmount}, " +
                               $"[물약 회복:{potionData.FixedHealValue} " +
                               "*  치유 효과 :" + healRate.GetPercentString() + "], " +
                               "지속 회복:" + totalAmount.ToSelectString() +
                               $"(최대 생명력:{Vital.MaxLife} " +
                               "* 물약 회복 비율:" + potionData.HealRate.GetPercentString() + " * " +
                               "치유 효과 :" + healRate.GetPercentString() + ")");

                // The instant part is passed with duration 0 and the over-time part with the
                // potion's HealDuration.
                Vital.ComsumeLifePotion(fixedAmount + ratioAmount, 0f);
                Vital.ComsumeLifePotion(totalAmount, potionData.HealDuration);

            }

            GlobalEvent<PotionNames>.Send(GlobalEventType.POTION_USE_END, potionName);

            ApplyFeedbacks.PlayFeedbacks(position);
            Audio.AudioManager.Instance.PlaySFXOneShot(SoundNames.Use_Potion);
        }

        private void StartConsuming()
        {
            HorizontalMovement?.LockMovement(this);
            // The ConsumingPotion state drives the animator bool in UpdateAnimator and is listed
            // as blocking in other abilities such as crouching.
            Owner.ChangeMovementState(MovementStates.ConsumingPotion);
            Owner.DisableAnimatorLayerWeight();
            CoroutineNextTimer(_animationDuration, ResetConsuming);
        }

        private void ResetConsuming()
        {
            HorizontalMovement?.UnlockMovement(this);

            // The state is set back to Idle only if the character is alive, so a state set by
            // death is kept.
            if (Vital.IsAlive)
            {
                Owner.ChangeMovementState(MovementStates.Idle);
            }

            // Restores the layer weights that StartConsuming disabled.
            Owner.SetupAnimatorLayerWeight();
        }

        /// <summary>
        /// 1번 물약 쿨타임을 시작시킵니다.
        /// </summary>
        private void StartPotion1Cooldown()
        {
            // Without a HUD no coroutine starts and the handle stays null, so no cooldown gates
            // the next press.
            if (PlayerHUD != null)
            {
                _potionCooldownCoroutine = StartXCoroutine(ProcessPotion1Cooldown());
            }
        }

        private IEnumerator ProcessPotion1Cooldown()
        {
            PlayerHUD.ActivatePotion1Cooldown();
            // The potion-1 display is refreshed once here, after the count was reduced in
            // HandleInput.
            PlayerHUD.RefreshPotion1();

            // 물약 소모가 가능할 경우
            if (_potionInfo.Potion1Count > 0)
            {
                // Runs only while stock remains; with none left, the cooldown display is shown for
                // just one frame.
                float elapsedTime = 0.0f;
                float cooldownTime = CooldownTime;
                float lastTime = cooldownTime;
                var cooldownRate = 0.0f;
                // Example with CooldownTime 1 at 0.25 s frames: the rate goes 0.25, 0.5, 0.75, 1.0
                // and the loop ends. lastTime counts down from 1 and can end at or just below
                // zero.
                while (cooldownRate < 1.0f)
                {
                    elapsedTime += Time.deltaTime;
                    lastTime -= Time.deltaTime;
                    cooldownRate = elapsedTime.SafeDivide(cooldownTime);
                    PlayerHUD.SetPotion1Cooldown(cooldownRate, lastTime);
                    yield return null;
                }
            }
            else
            {
                // Wait one frame so the returned handle is stored before it is cleared below.
                yield return null;
            }

            PlayerHUD.DeactivatePotion1Cooldown();
            // Clearing the handle is what allows the next press to pass TryConsumePotion.
            _potionCooldownCoroutine = null;
        }
        #endregion

        #region Animator

        private const string _consumingPotionAnimationParameterName = "ConsumePotion";
        private int _consumingPotionAnimationParameter;

        protected override void InitializeAnimatorParameters()
        {
            Animator animator = Animator;
            if (animator == null) { return; }
            animator.AddAnimatorParameterIfExists(_consumingPotionAnimationParameterName, out _consumingPotionAnimationParameter, AnimatorControllerParameterType.Bool, Owner.AnimatorParameters);
        }

        public override void UpdateAnimator()
        {
            Animator animator = Animator;
            if (animator == null) { return; }
            // The bool is true exactly while the movement state is ConsumingPotion, so it follows
            // StartConsuming and ResetConsuming.
            animator.UpdateAnimatorBool(_consumingPotionAnimationParameter, (_movement.CurrentState == MovementStates.ConsumingPotion), Owner.AnimatorParameters, Owner.PerformAnimatorSanityChecks);
        }

        #endregion
        #region Log

        protected override void LogProgress(string format)
        {
            // Each log line is tagged Potion and begins with the ability type and owner name,
            // joined by commas with the message.
            Log.Progress(LogTags.Potion, StringGetter.ConcatStringWithComma(Type.ToString(), Owner.Name.ToLogString(), format));
        }

        protected override void LogInfo(string format)
        {
            Log.Info(LogTags.Potion, StringGetter.ConcatStringWithComma(Type.ToString(), Owner.Name.ToLogString(), format));
        }

        protected override void LogWarning(string format)
        {
            Log.Warning(LogTags.Potion, StringGetter.ConcatStringWithComma(Type.ToString(), Owner.Name.ToLogString(), format));
        }

        protected override void LogProgress(string format, params object[] args)
        {
            Log.Progress(LogTags.Potion, StringGetter.ConcatStringWithComma(Type.ToString(), Owner.Name.ToLogString(), format), args);
        }

        protected override void LogInfo(string format, params object[] args)
        {
            Log.Info(LogTags.Potion, StringGetter.ConcatStringWithComma(Type.ToString(), Owner.Name.ToLogString(), format), args);
        }

        protected override void LogWarning(string format, params object[] args)
        {
            Log.Warning(LogTags.Potion, StringGetter.ConcatStringWithComma(Type.ToString(), Owner.Name.ToLogString(), format), args);
        }

        #endregion
    }
}
