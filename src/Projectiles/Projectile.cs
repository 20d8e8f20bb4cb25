/*
 * Drives a pooled 2D projectile from spawn to despawn. It caches child components, moves itself
 * each physics step along Direction using speed, acceleration and optional gravity, fires its
 * child AttackEntity objects, and ends through Hit or Despawn. A spawn is expected to go through
 * OnSpawn (which records the spawn time and registers with ProjectileManager), then SetOwner and
 * any direction or target, then Initialization. PhysicsUpdate steps movement by
 * Time.fixedDeltaTime, then checks caster crowd control, duration, air and stop point, in that
 * order. IsActive gates Hit and the per-step checks, and a pending despawn coroutine keeps Despawn
 * from running twice.
 */
using System;
using System.Collections;
using Lean.Pool;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using Sirenix.OdinInspector;
using ObmeRix.Feedbacks;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.Projectiles
{
	/// <summary>
	/// Runtime state is shared across methods through IsActive, _despawnCoroutine, _spawnTime and
	/// _speed. IsActive is set true by Initialization and cleared by Hit and Despawn.
	/// _despawnCoroutine is non-null only while a despawn wait is pending.
	/// </summary>
	public class Projectile : XBehaviour, IPoolable
	{
        /// <summary>
        /// Fills the cached component fields from this object's hierarchy. The collider comes from
        /// the ProjectileColliderController's object when one exists, otherwise from this object.
        /// The sprite renderer comes from a child named "Renderer", falling back to "Projectile
        /// Renderer", and stays unset if neither child exists.
        /// </summary>
        public override void AutoGetComponents()
        {
            RigidBody = GetComponent<Rigidbody2D>();
			ColliderController = GetComponentInChildren<ProjectileColliderController>();
			if (ColliderController != null)
			{
				ProjectileCollider = ColliderController.GetComponent<Collider2D>();
			}
			else
			{
                ProjectileCollider = GetComponent<Collider2D>();
            }

			ProjectileAnimator = GetComponentInChildren<TSProjectileAnimator>();
			Animator = GetComponentInChildren<Animator>();
			Transform renderer = transform.Find("Renderer");
			if (renderer != null)
			{
				Renderer = renderer.GetComponent<SpriteRenderer>();
			}
			else
			{
				renderer = transform.Find("Projectile Renderer");
                if (renderer != null)
                {
                    Renderer = renderer.GetComponent<SpriteRenderer>();
                }
            }

            // Awake gathers _attackEntities again, so the runtime array does not depend on this
            // call having run.
            _attackEntities = GetComponentsInChildren<AttackEntity>();
            Vital = GetComponentInChildren<Vital>();
            CharacterSpawner = GetComponentInChildren<CharacterSpawner>();

			AutoGetFeedbackComponents();
        }

        /// <summary>
        /// Writes the enums into their string fields so Validate can later restore the enums from
        /// those strings. A None value leaves its string as it was.
        /// </summary>
        public override void AutoSetting()
        {
            if (Name != ProjectileNames.None)
            {
                NameString = Name.ToString();
            }

            if (StatNameOfDuration != StatNames.None)
            {
                StatNameStringOfDuration = StatNameOfDuration.ToString();
            }

            if (AttacksOnDamage.IsValid())
            {
                for (int i = 0; i < AttacksOnDamage.Length; i++)
                {
                    AttacksOnDamage[i].Refresh();
                }
            }

			// The projectile is always forced onto the Projectiles physics layer, whatever is set in the
			// prefab.
			Layer = TSLayers.Projectiles;
        }

		public override void AutoNaming()
		{
		}

		private void OnValidate()
		{
			Validate();
		}

		/// <summary>
		/// Runs the reverse of AutoSetting: it restores Name and StatNameOfDuration from the stored
		/// strings, then validates each AttacksOnDamage entry when the array is valid.
		/// </summary>
		protected virtual void Validate()
		{
			TSEnumEx.ConvertTo(ref Name, NameString, false);

			TSEnumEx.ConvertTo(ref StatNameOfDuration, StatNameStringOfDuration, false);

			if (AttacksOnDamage.IsValid())
			{
				for (int i = 0; i < AttacksOnDamage.Length; i++)
				{
					AttacksOnDamage[i].Validate();
				}
			}
		}

        #region Log

        /// <summary>
        /// Each log helper prefixes the message with Name.ToLogString(), joined by
        /// ConcatStringWithComma, so lines from pooled instances carry the projectile's name.
        /// </summary>
        protected void LogProgress(string format, params object[] args)
        {
            Log.Progress(LogTags.Projectile, StringGetter.ConcatStringWithComma(Name.ToLogString(), format), args);
        }

        protected void LogInfo(string format, params object[] args)
        {
            Log.Info(LogTags.Projectile, StringGetter.ConcatStringWithComma(Name.ToLogString(), format), args);
        }

        protected void LogWarning(string format, params object[] args)
        {
            Log.Warning(LogTags.Projectile, StringGetter.ConcatStringWithComma(Name.ToLogString(), format), args);
        }

        private void LogError(string format, params object[] args)
        {
            Log.Error(StringGetter.ConcatStringWithComma(Name.ToLogString(), format), args);
        }

        #endregion
        
        /// <summary>
        /// Feedback players are found under fixed child paths beneath #Feedbacks. Every Trigger and
        /// Stop helper below reaches them through ?., so a null field is simply skipped.
        /// </summary>
        protected void AutoGetFeedbackComponents()
        {
            SpawnFeedbacks = this.FindComponent<TSFeedbacks>("#Feedbacks/Spawn");
            MoveFeedbacks = this.FindComponent<TSFeedbacks>("#Feedbacks/Move");
            HitFeedbacks = this.FindComponent<TSFeedbacks>("#Feedbacks/Hit");
        }

        /// <summary>
        /// Each feedback is initialized with Owner, so SetOwner has to run before this;
        /// Initialization calls it after ResetValues.
        /// </summary>
        protected void InitializeFeedbacks()
        {
            SpawnFeedbacks?.Initialization(Owner);
            MoveFeedbacks?.Initialization(Owner);
            HitFeedbacks?.Initialization(Owner);
        }

        protected void TriggerSpawnFeedback()
        {
            SpawnFeedbacks?.PlayFeedbacks(position);
        }

		protected void TriggerMoveFeedback()
		{
            MoveFeedbacks?.PlayFeedbacks(position);
		}

		/// <summary>
		/// Plays the Hit feedback player. Hit calls this, but Despawn only stops the spawn and move
		/// feedbacks.
		/// </summary>
		protected void TriggerDespawnFeedback()
		{
			HitFeedbacks?.PlayFeedbacks(position);
		}

		protected void StopSpawnFeedback()
		{
            SpawnFeedbacks?.StopFeedbacks(position, 0f, true);
        }

		protected void StopMoveFeedback()
		{
            MoveFeedbacks?.StopFeedbacks(position, 0f, true);
		}

		public int Index { get; set; }
		
		[BoxGroup("Spawn Setting")]
		public bool FaceDirection = true;
		[BoxGroup("Spawn Setting")]
		public bool IsActive { get; protected set; } = false;

        [BoxGroup("Spawn Setting"), Tooltip("발사체의 회전을 이동방향을 기준으로 맞춥니다. 만약 True라면 FaceDirection을 무조건 꺼야합니다.")]
		public bool IsRotationToDirection;
		[BoxGroup("Spawn Setting"), Tooltip("발사체 스프라이트의 상하 부분이 같지 않을 경우 True로 설정해 어느 방향이던지 상하 부분을 맞출 수 있도록 설정합니다.")]
		public bool IsFlipYByDirection;

        /// <summary>
        /// The direction is read from the z rotation, which eulerAngles reports in [0, 360). For
        /// example, z = 45 or z = 300 gives true, while z = 90, 180 or 270 gives false.
        /// </summary>
        public bool IsAttackingRight
		{
			get
			{
				float zRotation = transform.rotation.eulerAngles.z;
				// 0도이거나 0에 근접한 각도라면
				if (zRotation.IsZero())
				{
					// With no meaningful rotation, the direction falls back to the sign of the x
					// scale, which Flip and SetFacingRight set to negative through FlipValue when
					// facing left.
					return transform.localScale.x > 0;
				}

				return (zRotation > 0 && zRotation < 90) || (zRotation > 270 && zRotation < 360);
			}
		}

		[BoxGroup("Movement Setting"), Tooltip("발사체가 Hit가 될 경우 회전을 초기화 할지에 대한 여부를 결정합니다.")]
		public bool HitResetRotation = true;
		[BoxGroup("Movement Setting")]
		public float Speed = 200f;
		[BoxGroup("Movement Setting"), Tooltip("속도의 증가 배율을 적용 합니다. 해당 수치가 음수라면 부메랑처럼 보여집니다.")]
		public float Acceleration;
		[BoxGroup("Movement Setting")]
		public Vector3 Velocity { get; protected set; }
		public Vector2 Direction { get; protected set; }
		/// <summary>
		/// When true, PhysicsUpdate skips Movement while the per-step checks still run.
		/// StopMovement, StopOnReachStopPoint and the on-hit setting set it; ResetValues and
		/// StartMove clear it.
		/// </summary>
		public bool MovementForbidden { get; set; }
		[BoxGroup("Movement Setting")]
		public bool IsStopPoint;
		[BoxGroup("Movement Setting")]
		public Transform StopPoint;
		[BoxGroup("Movement Setting"), Tooltip("부메랑이 중력에 영향을 받을지 여부를 정의합니다.")]
		public bool UseGravity;
		[BoxGroup("Movement Setting"), Tooltip("부메랑의 중력값을 결정짓습니다. ")]
		public float GravityValue;
		[BoxGroup("Movement Setting")]
		public bool SpawnSecurityCheck;
		[BoxGroup("Movement Setting")]
		public LayerMask SpawnSecurityCheckLayerMask;
        
		[BoxGroup("Action Setting")]
		public bool CrowdControlToDespawn;
		[BoxGroup("Action Setting")]
		public bool DamageOwner;
		[BoxGroup("Action Setting")]
		public bool DisableDamageAreaOnHitDamageable;
		[BoxGroup("Action Setting")]
		public bool DespawnInAir;
		[BoxGroup("Action Setting")]
		public bool ReverseSpeedForOwenrDespawn;
		[BoxGroup("Action Setting")]
		public bool IgnoreDespawnChildProjectile;
		[BoxGroup("Action Setting")]
		public bool AttackOnInit;
		[BoxGroup("Action Setting")]
		public bool UseAttackAnimationOnTimer;
		[BoxGroup("Action Setting")]
		public bool UseAttackOnDamage;
		/// <summary>
		/// Only consulted by OnDamage when UseAttackOnDamage is true; AutoSetting refreshes each
		/// entry and Validate validates each one.
		/// </summary>
		public ProjectileAttackOnDamage[] AttacksOnDamage;
        
		[BoxGroup("Hit Setting")]
		public bool UseRotationResetOnHit;
		[BoxGroup("Hit Setting")]
		public bool UseScaleResetOnHit;
		[BoxGroup("Hit Setting")]
		public bool UseMovementForbiddenOnHit;
		[BoxGroup("Hit Setting")]
		public bool UseMoveToNearbyGroundPositiononHit;
		[BoxGroup("Hit Setting")]
		public bool UseDisableCollisiononHit;
		[BoxGroup("Hit Setting")]
		public bool UseDisableDamageAreaonHit;

		[BoxGroup("Spawn Setting")]
		public TSCharacter Owner { get { return _owner; } }

		[BoxGroup("Stack Setting")]
		public float StackupIntervalTime;
		[BoxGroup("Stack Setting")]
		public int MaxStack;

		[BoxGroup("Duration Setting")]
		public bool DurationOverDespawn;
		/// <summary>
		/// Base lifetime in seconds; SetupDuration may add a stat bonus into _duration. A total of
		/// 0 or less makes CheckEndOfDuration never fire.
		/// </summary>
		[BoxGroup("Duration Setting")]
		public float Duration = 5f;
		/// <summary>
		/// Effective lifetime for the current spawn, computed by SetupDuration from Duration plus
		/// the owner's StatNameOfDuration value.
		/// </summary>
		float _duration;
		[BoxGroup("Duration Setting")]
		public StatNames StatNameOfDuration;
		[BoxGroup("Duration Setting"), ReadOnly]
		public string StatNameStringOfDuration;
		/// <summary>
		/// Non-null while a timed despawn is pending. Despawn checks it to refuse a second despawn,
		/// and OnSpawn and the despawn callback both clear it.
		/// </summary>
		Coroutine _despawnCoroutine;
		[BoxGroup("Spawn Setting")]
		UnityAction<Projectile> OnDespawnCallback;
		[BoxGroup("Despawn Setting")]
		public float DespawnWaitTime;

        protected Vector2 _raycastOrigin;
        protected Vector2 _raycastDestination;
		protected WaitForSeconds _initialInvulnerabilityDurationWFS;//Invulnerability Duration Change To WaitForSeconds

		[BoxGroup("Move Setting")]
		public float MoveWaitTime;
		/// <summary>
		/// True during the MoveWaitTime delay, which keeps PhysicsUpdate from calling Movement.
		/// </summary>
		bool _isWaitMove;
		[BoxGroup("Move Setting")]
		public bool IsResearchDirectionMoveStart;
		[BoxGroup("Move Setting")]
		public AttackProjectileEntity.TargetSettings ResearchTargetSettings = AttackProjectileEntity.TargetSettings.MoveToNearTarget;
		[BoxGroup("Move Setting")]
		public CharacterCamps ResearchTargetCamp;
        
		[BoxGroup("Movement Setting")]
		public bool NoParentOnMoveWait;
		
		[BoxGroup("Movement Setting")]
		public float DamageAreaFixedDeltaTimeFrame;
		[BoxGroup("Etc Setting")]
		public bool SpawnEnabledCollider = true;
		[BoxGroup("Etc Setting")]
		public bool DirectionCanBeChangedBySpawner = true;
		/// <summary>
		/// Copied into LastPenetrationsCount on every reset. ReducePenetrationsCount calls Hit when
		/// the copy reaches 0. A negative value never counts down to 0, so it never ends the
		/// projectile that way.
		/// </summary>
		[BoxGroup("Etc Setting")]
		public int PenetrationsCount = 1;
		[BoxGroup("Etc Setting")]
		public bool UseCountdownText;
		[BoxGroup("Etc Setting")]
		public float CountdownWaitTime;
		[BoxGroup("Etc Setting")]
		public bool UseFlipX;
		[BoxGroup("Etc Setting")]
		public bool UseRotate;
		[BoxGroup("Etc Setting")]
		public SortingLayerNames SortingLayerName = SortingLayerNames.Projectile;
		/// <summary>
		/// Probability of applying SortingLayerName on each Initialization. A value of 1 always
		/// applies it.
		/// </summary>
		[BoxGroup("Etc Setting"), Range(0f, 1f)]
		public float SortingSetChance = 1f;
		[BoxGroup("Etc Setting")]
		public Vector3 TargetPoisiton => this._targetPosition;
		public Vital TargetVital => this._targetVital;

		[BoxGroup("NoInspectorVariable"), ReadOnly]
		public Vector3 FlipValue = new Vector3(-1, 1, 1);

        [BoxGroup("Feedbacks"), ReadOnly]
        public TSFeedbacks SpawnFeedbacks;
        [BoxGroup("Feedbacks"), ReadOnly]
        public TSFeedbacks MoveFeedbacks;
        [BoxGroup("Feedbacks"), ReadOnly]
        public TSFeedbacks HitFeedbacks;

        // Runtime Data

        [BoxGroup("Runtime Data"), ReadOnly]
        public ProjectileNames Name;
        [BoxGroup("Runtime Data"), ReadOnly]
        public string NameString;
        [BoxGroup("Setting Component"), ReadOnly]
        public Rigidbody2D RigidBody;
        [BoxGroup("Setting Component"), ReadOnly]
        public Collider2D ProjectileCollider;
        [BoxGroup("Setting Component"), ReadOnly]
        public ProjectileColliderController ColliderController;
        [BoxGroup("Setting Component"), ReadOnly]
        public SpriteRenderer Renderer;
        [BoxGroup("Setting Component"), ReadOnly]
        public Animator Animator;
        [BoxGroup("Runtime Data"), ReadOnly]
        public TSProjectileAnimator ProjectileAnimator;
        [BoxGroup("Runtime Data"), ReadOnly]
        public int LastPenetrationsCount { get; set; }
        /// <summary>
        /// Stacking level derived from time alive by SetStack; ActivateAttackByStack uses it as an
        /// index into _attackEntities.
        /// </summary>
        [BoxGroup("Runtime Data"), ReadOnly]
        public int Stack { get; private set; }
        [ReadOnly, BoxGroup("Setting Component")]
        public CharacterSpawner CharacterSpawner;
        [ReadOnly, BoxGroup("Setting Component")]
        public Vital Vital;

        public virtual ProjectileMotionTypes Motion =>  ProjectileMotionTypes.None;

        protected const float RAYCAST_SKIN_SECURITY = 0.01f;
        protected TSCharacter _owner;
        protected AttackEntity[] _attackEntities;
        protected Vital _targetVital;
        protected float _initialSpeed;
        protected bool _initialFlipX;
        protected Vector3 _initialLocalScale;
        protected float _spawnTime;
        protected Vector3 _spawnPosition;
        protected Vector3 _targetPosition;
        protected bool _isFacingRight = false;
        protected bool _changeFancingRight = false;
        protected Vector3 _movement;
        protected float _speed;
        /// <summary>
        /// Countdown shown above the projectile when UseCountdownText is set; Hit despawns it and
        /// clears the reference.
        /// </summary>
        private UICountdownText _countdownText;

        /// <summary>
        /// Caches the spawn-time baselines (speed, local scale, renderer flipX) that ResetValues
        /// and the flip methods restore on every reuse from the pool.
        /// </summary>
        protected void Awake()
        {
            _speed = Speed;
            _initialLocalScale = this.localScale;
            _attackEntities = GetComponentsInChildren<AttackEntity>();

			if (Renderer != null)
			{
				_initialFlipX = Renderer.flipX;
            }

			// Life events are registered once for the object's lifetime here, and OnRelease
			// removes them, so pooled respawns do not add duplicate handlers.
			RegisterLifeEvents();
        }

        protected override void OnRelease()
        {
            base.OnRelease();
            UnregisterLifeEvents();
        }

        private void RegisterLifeEvents()
		{
			if (Vital != null && Vital.Life != null)
			{
				LogInfo("발사체 Life에 사망 이벤트를 등록합니다.");
                // Damage to the projectile's own Vital routes into OnDamage, and its death
                // triggers Hit just as a collision would.
                Vital.Life.OnDamage += OnDamage;
                Vital.Life.OnDeath += Hit;
			}
        }

        private void UnregisterLifeEvents()
        {
            if (Vital != null && Vital.Life != null)
            {
                LogInfo("발사체 Life에 사망 이벤트를 등록 해제합니다.");
                Vital.Life.OnDamage -= OnDamage;
                Vital.Life.OnDeath -= Hit;
            }
        }

		// 오브젝트 풀 관리를 위한 Spawn 함수
		public void OnSpawn()
		{
			Singleton<ProjectileManager>.Instance.Add(this);

			// CheckEndOfDuration and SetStack measure elapsed time from this value, so
			// Initialization has to follow OnSpawn.
			_spawnTime = Time.time;
			_spawnPosition = position;
			_despawnCoroutine = null;
			Stack = 0;
		}

		//소멸 후 다시 풀로 돌아갈 경우.
		public virtual void OnDespawn()
		{
			LogInfo("발사체가 비활성화되었습니다. 작동 중인 기능을 모두 멈추고 발사체를 등록해제합니다.");

			DeactivateAttack();
			ResetScale();
			ClearTime();
			if (Vital != null && Vital.Gauge != null)
			{
				Vital.Gauge.SetDespawnMark();
			}

			if (Animator != null && Renderer != null) 
			{ 
				// Clearing the sprite keeps a reused instance with an Animator from showing its
				// last frame before the animation sets a new one.
				Renderer.sprite = null; 
			}

            Index = 0;

			//delecate호출
			OnDespawnCallback?.Invoke(this);

            Singleton<ProjectileManager>.Instance.Remove(this);
		}

		/// <summary>
		/// Starts a timed return to the pool. IsActive is cleared at once, which stops the per-step
		/// checks and Hit. The actual ResourcesManager.Despawn and the PROJECTILE_DESPAWND event
		/// happen after DespawnWaitTime.
		/// </summary>
		public virtual void Despawn()
		{
			if (_despawnCoroutine == null)
			{
				LogInfo("발사체를 디스폰합니다.");

                IsActive = false;
				// Resetting this lets SetFacingRightByDirection evaluate the vertical flip again
				// on the next spawn's first Movement.
				_changeFancingRight = false;

                StopSpawnFeedback();
                StopMoveFeedback();

                _despawnCoroutine = CoroutineNextTimer(DespawnWaitTime, () =>
				{
					ResourcesManager.Despawn(gameObject);

                    GlobalEvent<Projectile>.Send(GlobalEventType.PROJECTILE_DESPAWND, this);
                    // Clearing the handle inside the callback allows a later Despawn after the
                    // object is reused.
                    _despawnCoroutine = null;
				});
			}
			else
			{
				LogWarning("디스폰 중인 발사체를 다시 디스폰할 수 없습니다.");
			}
		}

		/// <summary>
		/// When the chance is below 1, the layer is applied only if SortingSetChance exceeds the
		/// random value. For example, 0.3 applies it when the roll is under 0.3; 1 or above skips
		/// the roll.
		/// </summary>
		private void SetupSortingLayer()
		{
			if (SortingSetChance < 1f)
			{
				if (SortingSetChance > TSRandomEx.GetFloatValue())
				{
					SetSortingLayer(SortingLayerName);
				}
			}
			else
			{
				SetSortingLayer(SortingLayerName);
			}
		}

		public void SetSortingLayer(SortingLayerNames sortingLayerName)
		{
			Renderer.SetSortingLayer(sortingLayerName);
		}

		/// <summary>
		/// Needs Owner when the animator uses attack speed, because the speed comes from the
		/// owner's stats; otherwise it is fixed at 1.
		/// </summary>
		private void SetAttackSpeedOfAnimator()
		{
			if (ProjectileAnimator != null)
			{
				if (ProjectileAnimator.UseAttackSpeed)
				{
					float attackSpeed = Owner.Stat.FindAttackSpeed();
					ProjectileAnimator.SetAttackSpeed(attackSpeed);
				}
				else
				{
					ProjectileAnimator.SetAttackSpeed(1f);
				}
			}
		}

		private void SetRandomIndexOfAnimator()
		{
			if (ProjectileAnimator != null)
			{
				if (ProjectileAnimator.UseRandomIndex)
				{
					ProjectileAnimator.SetRandomIndex();
				}
			}
		}

		/// <summary>
		/// Replaces rather than adds, so only the most recent caller is notified in OnDespawn.
		/// </summary>
		public void RegisterDespawnEvent(UnityAction<Projectile> OnDespawn)
		{
			this.OnDespawnCallback = OnDespawn;
		}

		/// <summary>
		/// Starts the projectile after OnSpawn and SetOwner. The order matters: values reset before
		/// attacks and feedbacks initialize, duration and movement wait start after the optional
		/// immediate attack, and PROJECTILE_SPAWND is sent last.
		/// </summary>
		public virtual void Initialization()
		{
			// The overlap check runs before IsActive is set, so a blocked spawn goes straight to
			// Despawn without ever becoming active.
			if (CheckSecurityForCollider())
			{
				LogWarning("발사체 생성시 충돌체에 부딪혀 삭제합니다.");
				Despawn();
				return;
			}

			LogInfo("발사체 생성 후 초기화합니다.");

			IsActive = true;
			ResetValues();
			InitializeDamageArea();
			InitializeFeedbacks();
			Vital?.Initialize();
			ColliderController?.Initialize();
			TriggerSpawnFeedback();
			SpawnCountdownText();

			if (AttackOnInit)
			{
				ActivateAttackAll();
			}

			// Duration is resolved here, and the owner's stat is read when StatNameOfDuration is
			// set, so Owner must already be assigned.
			SetupDuration();
			StartMoveWait();
			SetupSortingLayer();
			SetAttackSpeedOfAnimator();
			SetRandomIndexOfAnimator();

			GlobalEvent<Projectile>.Send(GlobalEventType.PROJECTILE_SPAWND, this);
		}

        /// <summary>
        /// Restores the per-spawn state a pooled instance may carry over: movement permission,
        /// scale, speed, direction, renderer flip, collider state and penetration count.
        /// </summary>
        protected virtual void ResetValues()
		{
			MovementForbidden = false;
			localScale = _initialLocalScale;
			_speed = Speed;
			// Direction starts at zero, so the projectile stays still until SetDirection or
			// SetDirectionExtern supplies one.
			Direction = Vector2.zero;

			if (Renderer != null)
			{
                Renderer.SetFlipX(_initialFlipX);
			}

			if (SpawnEnabledCollider)
			{
				ActivateCollider();
			}

			ResetPenetrationsCount();
		}

		private void InitializeDamageArea()
		{
			if (_attackEntities.IsValid())
			{
				for (int i = 0; i < _attackEntities.Length; i++)
				{
					_attackEntities[i].Initialization();
				}
			}
		}

		private void ClearTime()
		{
			_spawnTime = 0f;
		}

		/// <summary>
		/// Runs when the projectile's own Vital takes damage. It first reports player attacks
		/// globally, then fires every AttacksOnDamage entry whose TryActivate accepts the damage.
		/// </summary>
		private void OnDamage(DamageResult damageResult)
		{
			SendAttackGlobalEvent(damageResult);

			if (UseAttackOnDamage)
            {
                bool atLeastOne = false;
                for (int i = 0; i < AttacksOnDamage.Length; i++)
                {
                    if (AttacksOnDamage[i].TryActivate(damageResult))
                    {
                        ActivateAttack(AttacksOnDamage[i].AttackHitmarkOnDamage);
                        atLeastOne = true;
                    }
                }

                // One or more triggered entries play the attack animation instead of the damage
                // animation; with none, or with UseAttackOnDamage off, the damage animation plays.
                if (atLeastOne)
                {
                    ProjectileAnimator?.PlayAttackAnimation();
                    return;
                }
			}

            ProjectileAnimator?.PlayDamageAnimation();
		}

		/// <summary>
		/// Only attacks by the player are reported. A monster-owned projectile raises
		/// PLAYER_CHARACTER_ATTACK_MONSTER and a player-owned one raises
		/// PLAYER_CHARACTER_ATTACK_PROJECTILE; other camps send nothing.
		/// </summary>
		private void SendAttackGlobalEvent(DamageResult damageResult)
		{
			if (damageResult.Attacker != null && damageResult.Attacker.IsPlayer)
			{
				if (Owner.Camp == CharacterCamps.Monster)
				{
                    GlobalEvent<DamageResult>.Send(GlobalEventType.PLAYER_CHARACTER_ATTACK_MONSTER, damageResult);
                }
				else if (Owner.Camp == CharacterCamps.Player)
				{
                    GlobalEvent<DamageResult>.Send(GlobalEventType.PLAYER_CHARACTER_ATTACK_PROJECTILE, damageResult);
                }
			}
		}

		/// <summary>
		/// Applies the configured on-hit reactions once per activation; IsActive is cleared at the
		/// end, so later calls return at the guard. Collision, Vital death, duration end, air
		/// checks and used-up penetrations all route here.
		/// </summary>
		public virtual void Hit()
		{
			if (!IsActive)
			{
				return;
			}

			LogHit();

			if (UseRotationResetOnHit)
			{
				LogProgress("부딪힌 순간 발사체의 Rotate를 초기화합니다.");
				ResetRotation();
			}

			if (UseScaleResetOnHit)
			{
				LogProgress("부딪힌 순간 발사체의 Scale을 초기화합니다.");
                ResetScale();
			}

			if (UseMovementForbiddenOnHit)
			{
				LogProgress("부딪힌 순간 이동을 금지시킵니다.");

                StopMovement();
			}

			if (UseMoveToNearbyGroundPositiononHit)
			{
				LogProgress("부딪힌 순간 발사체를 가까운 지면으로 이동시킵니다.");

                SetPositionTotGroundPosition();
			}

			if (UseDisableCollisiononHit)
			{
				LogProgress("부딪힌 순간 발사체의 충돌체를 비활성화합니다.");
				DeactivateCollider();
			}

			if (UseDisableDamageAreaonHit)
			{
				LogProgress("부딪힌 순간 공격을 비활성화합니다.");
                DeactivateAttack();
			}

            // Without a TSProjectileAnimator this despawns immediately; with one, it only plays
            // the hit animation and leaves the projectile in place.
            PlayHitAnimation();

			DespawnCountdownText();
			TriggerDespawnFeedback();

            // SetStack only updates while IsActive is true, so it has to run before the flag is
            // cleared below.
            SetStack();

			if (Vital != null && Vital.Gauge != null)
			{
                Vital.Gauge.ResetFrontValue();
				Vital.Gauge.SetDespawnMark();
			}

			IsActive = false;
		}

		private void LogHit()
		{
            if (ColliderController != null)
			{
                LogInfo("발사체가 부딪혔습니다. {0}", ColliderController.GetHierarchyPath());
            }
			else
			{
                LogInfo("발사체가 부딪혔습니다. {0}", this.GetHierarchyPath());
            }
		}

		/// <summary>
		/// Casts from the collider center along -transform.up for half the collider height, and on
		/// an obstacle hit places the projectile half a height above the hit point. For example,
		/// height 1 hitting at y = 2 sets y = 2.5.
		/// </summary>
		private void SetPositionTotGroundPosition()
		{
			if (ProjectileCollider != null)
			{
				Vector3 raycastOrigin = position + (Vector3)ProjectileCollider.offset;
				float boundDistance = ProjectileCollider.bounds.size.y * 0.5f;
				RaycastHit2D hit2D = Physics2D.Raycast(raycastOrigin, -transform.up, boundDistance, TSLayers.Mask.Obstacles);
				// 가까운 지면에 닿은 경우
				if (hit2D)
				{
					LogProgress("부딪힌 순간 발사체의 위치를 부딪힌 곳의 지면에 위치시킵니다.");
					position = hit2D.point + Vector2.up * boundDistance;
				}
			}
		}

		private void PlayHitAnimation()
		{
			if (ProjectileAnimator != null)
			{
				ProjectileAnimator.PlayHitAnimation();
			}
			else
			{
				Despawn();
			}
		}

		/// <summary>
		/// Activates every child attack entity regardless of name; Initialization uses it when
		/// AttackOnInit is set.
		/// </summary>
		public void ActivateAttackAll()
		{
			if (_attackEntities != null)
			{
				for (int i = 0; i < _attackEntities.Length; i++)
				{
                    _attackEntities[i].Activate();
				}
			}
		}

		/// <summary>
		/// Parses the hitmark name and does nothing when parsing fails.
		/// </summary>
		public void ActivateAttack(string hitmarkNameString)
		{
            HitmarkNames hitmarkName = HitmarkNames.None;
			if (TSEnumEx.ConvertTo(ref hitmarkName, hitmarkNameString, false))
			{
                ActivateAttack(hitmarkName);
            }
        }

		/// <summary>
		/// Activates every entity whose Name matches, so duplicate names all fire; None does
		/// nothing.
		/// </summary>
		private void ActivateAttack(HitmarkNames hitmarkName)
		{
			if (hitmarkName == HitmarkNames.None)
			{
				return;
			}

            if (_attackEntities != null)
            {
                for (int i = 0; i < _attackEntities.Length; i++)
                {
					if (_attackEntities[i].Name == hitmarkName)
					{
                        _attackEntities[i].Activate();
                    }
                }
            }
        }

        /// <summary>
        /// Aims and fires the attacks at one target. A LastPenetrationsCount of 0 means the pierce
        /// budget is spent, so nothing fires. Entities flagged LateDamageHit are skipped here.
        /// </summary>
        public void ActivateAttack(Vital targetVital)
        {
            if (LastPenetrationsCount == 0)
            {
                return;
            }

			if (!_attackEntities.IsValid())
			{ 
				return;
			}

            for (int i = 0; i < _attackEntities.Length; i++)
            {
                AttackAreaEntity attack = _attackEntities[i] as AttackAreaEntity;
                if (attack != null && attack.LateDamageHit)
                {
                    continue;
                }

                //Attack이 유효할 경우 해당
                _attackEntities[i].SetTarget(targetVital);
                _attackEntities[i].Activate();
            }
        }

        /// <summary>
        /// Fires only the entity at index Stack. For example, Stack 2 with three entities fires the
        /// third one; a Stack past the end fires nothing.
        /// </summary>
        public virtual void ActivateAttackByStack()
        {
            if (_attackEntities != null)
            {
                if (_attackEntities.Length > Stack)
                {
                    _attackEntities[Stack].Activate();
                }
            }
        }

        /// <summary>
        /// IgnoreDespawnChildProjectile keeps attacks running through both OnDespawn and the on-hit
        /// deactivation.
        /// </summary>
        private void DeactivateAttack()
		{
			if (!IgnoreDespawnChildProjectile )
            {
				if (_attackEntities != null)
				{
					for (int i = 0; i < _attackEntities.Length; i++)
					{
                        _attackEntities[i].Deactivate();
					}
				}
            }
		}

        private void StartMoveWait()
        {
            if (MoveWaitTime > 0f)
            {
                StartXCoroutine(ProcessMoveWait());
            }
        }

        /// <summary>
        /// Holds movement for MoveWaitTime seconds, then optionally re-aims at the nearest target
        /// in ResearchTargetCamp before starting the move animation.
        /// </summary>
        private IEnumerator ProcessMoveWait()
        {
            _isWaitMove = true;
            yield return new WaitForSeconds(MoveWaitTime);

            if (IsResearchDirectionMoveStart)
			{
                if (ResearchTargetSettings == AttackProjectileEntity.TargetSettings.MoveToNearTarget)
				{
                    // When no target is found, GetDirection returns zero, so SetDirection stops
                    // the projectile; for the Monster camp it has also started Despawn.
                    Vector2 direction = GetDirection();
                    SetDirection(direction);
                }
			}

			ProjectileAnimator?.PlayMoveAnimation();
			_isWaitMove = false;

			// Detaching from the parent lets the projectile move independently of whatever spawned
			// it once the wait ends.
			if (NoParentOnMoveWait)
            {
                transform.SetParent(null);
			}
		}

		/// <summary>
		/// Resumes motion and re-enables the collider for a projectile stopped by StopMovement or
		/// spawned with its collider off.
		/// </summary>
		public void StartMove()
		{
			ProjectileAnimator?.PlayMoveAnimation();
			MovementForbidden = false;
			ActivateCollider();
		}

		/// <summary>
		/// Movement runs whenever it is allowed, even after IsActive is cleared, so a hit
		/// projectile keeps drifting unless movement was stopped. The checks below run only while
		/// active.
		/// </summary>
		public virtual void PhysicsUpdate()
		{
            if (!MovementForbidden && !_isWaitMove)
            {
                Movement();
            }

            if (IsActive)
            {
				TriggerMoveFeedback();

				// Caster crowd control takes priority and despawns without a hit. After that comes
				// the duration check, then the air check, then the stop point.
				if (CheckCrowdControlOfCaster())
                {
                    Despawn();
                    return;
                }

                if (CheckEndOfDuration())
                {
                    // On timeout, DurationOverDespawn chooses a silent despawn; otherwise it is a
                    // full Hit, with an optional attack animation.
                    if (DurationOverDespawn)
                    {
                        Despawn();
                    }
                    else
                    {
                        Hit();
                        if (UseAttackAnimationOnTimer)
                        {
							ProjectileAnimator?.PlayAttackAnimation();
                        }
                    }
                }
                else
                {
                    if (CheckAirCondition())
                    {
                        Hit();
                    }
                    else
                    {
                        StopOnReachStopPoint();
                    }
                }
            }
		}

		public virtual void Movement()
		{
            // Displacement per step is Direction * _speed * 0.1 * fixedDeltaTime. For example,
            // speed 200 and a 0.02 step move 0.4 units along the unit direction.
            _movement = Direction * (_speed * 0.1f) * Time.fixedDeltaTime;
            if (UseGravity)
            {
                _movement.y -= GravityValue * RAYCAST_SKIN_SECURITY;
            }
			Velocity = _movement;
			transform.Translate(_movement, Space.World);
			_speed += Acceleration * Time.fixedDeltaTime;

            // Evaluated only on the first Movement after each spawn, because the flag it sets is
            // cleared only in Despawn.
            SetFacingRightByDirection();

            // Once deceleration has turned _speed negative, a returning projectile despawns when
            // it comes within 0.5 units of its owner.
            if (ReverseSpeedForOwenrDespawn)
            {
                if (_speed < 0f && _owner != null)
                {
                    if (Vector2.Distance((Vector2)_owner.position, (Vector2)transform.position) < 0.5f)
                    {
                        Despawn();
                    }
                }
            }
		}

		public virtual void StopMovement()
		{
			MovementForbidden = true;
        }

        /// <summary>
        /// Stops movement when any of four 0.2-unit rays from StopPoint (down, up, left, right)
        /// touches an obstacle.
        /// </summary>
        private void StopOnReachStopPoint()
        {
			if (IsStopPoint)
			{
				if (StopPoint != null)
				{
					// To Ground
					RaycastHit2D hitDown = Physics2D.Raycast(StopPoint.position, Vector3.down, 0.2f, TSLayers.Mask.Obstacles);
					RaycastHit2D hitUp = Physics2D.Raycast(StopPoint.position, Vector3.up, 0.2f, TSLayers.Mask.Obstacles);

					RaycastHit2D hitLeft = Physics2D.Raycast(StopPoint.position, Vector3.left, 0.2f, TSLayers.Mask.Obstacles);
					RaycastHit2D hitRight = Physics2D.Raycast(StopPoint.position, Vector3.right, 0.2f, TSLayers.Mask.Obstacles);

					if (hitDown || hitUp || hitLeft || hitRight)
					{
						MovementForbidden = true;
					}
				}
			}
        }

        /// <summary>
        /// Strips negative signs from x and y, undoing any left-facing or vertical flip.
        /// </summary>
        private void ResetScale()
		{
			transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x), Mathf.Abs(transform.localScale.y));
		}

		/// <summary>
		/// The ray reaches half the collider height plus a 0.1 margin below the collider center. No
		/// obstacle within that range means the projectile is airborne, and PhysicsUpdate then
		/// calls Hit.
		/// </summary>
		private bool CheckAirCondition()
		{
			if (DespawnInAir && ProjectileCollider != null)
			{
				Vector3 raycastOrigin = position + (Vector3)ProjectileCollider.offset;
				float boundDistance = ProjectileCollider.bounds.size.y * 0.5f;
				float borderDistance = 0.1f;

				RaycastHit2D hit2D = Physics2D.Raycast(raycastOrigin, -transform.up, boundDistance + borderDistance, TSLayers.Mask.Obstacles);
				if (!hit2D)
				{
					LogProgress("'DespawnInAir'변수가 설정되었습니다. 공중에 있는 발사체를 삭제합니다.");
					return true;
				}
			}

			return false;
		}

		private bool CheckCrowdControlOfCaster()
		{
			if (CrowdControlToDespawn)
			{
				if (Owner.IsCrowdControl)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Expires strictly after _spawnTime + _duration. For example, a spawn at t = 10 with a 6.5
		/// s duration expires once Time.time exceeds 16.5.
		/// </summary>
		private bool CheckEndOfDuration()
		{
			if (_duration > 0f)
			{
                if (_spawnTime + _duration < Time.time)
                {
                    return true;
                }
			}

			return false;
		}

		/// <summary>
		/// Adds only a positive stat value to the base Duration. For example, 5 plus a 1.5 stat
		/// gives 6.5; a stat of 0 or less leaves 5.
		/// </summary>
		private void SetupDuration()
		{
			_duration = Duration;

			if (StatNameOfDuration != StatNames.None)
			{
				float durationValue = Owner.FindStatValue(StatNameOfDuration);
				if (durationValue > 0f)
				{
					LogProgress("발사체의 추가 지속시간을 적용합니다. {0}, {1}", StatNameOfDuration.ToLogString(), durationValue);
					_duration += durationValue;
				}
			}

			LogProgress("발사체의 지속시간을 설정합니다. {0}", _duration);
		}

		public virtual void SetTargetPosition(Vector3 targetPosition, Vector3 offset)
		{
			_targetPosition = targetPosition + offset;
		}

		/// <summary>
		/// Only MoveToNearTarget yields a direction: a unit vector toward the player or the nearest
		/// monster. Every other case returns zero.
		/// </summary>
		private Vector2 GetDirection()
		{
            if (ResearchTargetSettings == AttackProjectileEntity.TargetSettings.MoveToNearTarget)
            {
				if (ResearchTargetCamp == CharacterCamps.Player)
				{
					PlayerCharacter character = Singleton<CharacterManager>.Instance.Player;
					if (character != null)
					{
						Vector2 newDirection = (character.position - transform.position).normalized;
                        return newDirection;
                    }
				}
				else if (ResearchTargetCamp == CharacterCamps.Monster)
				{
					TSCharacter character = Singleton<CharacterManager>.Instance.FindNearestMonster(transform.position);
					if (character != null)
					{
						Vector2 newDirection = (character.position - transform.position).normalized;
                        return newDirection;
                    }
					else
					{
						// With no monster left, the projectile is despawned and the zero direction
						// is still returned to the caller.
						LogWarning("주변에 몬스터가 남아있지 않습니다. 방향을 설정할 수 없습니다. 발사체를 삭제합니다.");
                        Despawn();
					}
				}
            }

            return Vector2.zero;
        }

		/// <summary>
		/// Lets a spawner set the direction only when DirectionCanBeChangedBySpawner allows it;
		/// internal re-aiming calls SetDirection directly.
		/// </summary>
		public void SetDirectionExtern(Vector2 newDirection)
		{
			if (DirectionCanBeChangedBySpawner)
			{
				SetDirection(newDirection);
			}
		}

		/// <summary>
		/// A zero vector clears Direction without touching rotation or flip. Otherwise the
		/// direction is normalized, then optionally rotated to and used to flip facing.
		/// </summary>
		protected virtual void SetDirection(Vector2 newDirection)
		{
            if (newDirection.IsZero())
            {
                Direction = Vector2.zero;
            }
            else
			{
                LogProgress("발사체의 방향을 설정합니다. {0}", newDirection);
                Direction = newDirection.normalized;

                if (IsRotationToDirection)
                {
                    RotateToDirection(Direction.normalized);
                }

                if (FaceDirection)
                {
                    Flip();
                }
            }
        }

		public void ResetRotation()
		{
			if (RigidBody != null)
			{
                RigidBody.transform.right = Vector2.zero;
            }
		}

		public void RotateToDirection(Vector2 direction)
		{
			if (RigidBody != null)
			{
                // Setting transform.right turns the body so that its local x axis points along the
                // direction.
                RigidBody.transform.right = direction.normalized;
            }
		}

		/// <summary>
		/// Facing right means the rotated local x axis has a positive world x component.
		/// </summary>
		private bool CheckFacingRight()
		{
			if (RigidBody.transform.right.x > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Scale is rebuilt from _initialLocalScale rather than the current scale, so repeated
		/// calls never compound the mirroring.
		/// </summary>
		public void SetFacingRight(bool isFacingRight)
		{
			_isFacingRight = isFacingRight;
            LogProgress("발사체의 FacingRight를 설정합니다. {0}", _isFacingRight.ToBoolString());

            if (isFacingRight)
			{
				localScale = _initialLocalScale;
			}
			else
			{
				localScale = Vector3.Scale(_initialLocalScale, FlipValue);
            }
        }

		/// <summary>
		/// With IsFlipYByDirection, a projectile rotated to face left gets a negative y scale so
		/// its sprite is not upside down.
		/// </summary>
		protected void SetFacingRightByDirection()
		{
			if (_changeFancingRight == false)
			{
				_changeFancingRight = true;

				if (IsFlipYByDirection)
				{
					float localScaleUpDown = Mathf.Abs(transform.localScale.y);
					if (!CheckFacingRight())
					{
						transform.localScale = new Vector3(transform.localScale.x, -localScaleUpDown);
					}
					else
					{
						transform.localScale = new Vector3(transform.localScale.x, localScaleUpDown);
					}
				}
			}
		}

        /// <summary>
        /// A zero Direction.x leaves the scale unchanged. UseFlipX additionally mirrors the sprite
        /// through the renderer instead of only through the scale.
        /// </summary>
        protected virtual void Flip()
        {
			if (UseFlipX && Renderer != null)
			{
				Renderer.flipX = Direction.x < 0f;
			}
            
			if (Direction.x > 0)
			{
				localScale = _initialLocalScale;
			}
			else if (Direction.x < 0)
			{
				localScale = Vector3.Scale(_initialLocalScale, FlipValue);
			}
		}

		public void ResetPenetrationsCount()
		{
			LastPenetrationsCount = PenetrationsCount;
            LogProgress("발사체의 관통횟수를 초기화합니다. {0}", PenetrationsCount);
        }

		/// <summary>
		/// The count never drops below 0. Reaching 0 calls Hit, including on every call when
		/// PenetrationsCount is 0.
		/// </summary>
		public void ReducePenetrationsCount()
		{
            if (LastPenetrationsCount > 0)
            {
                LastPenetrationsCount -= 1;
            }

            if (LastPenetrationsCount == 0)
			{
				LogProgress("설정된 관통 횟수를 모두 소모했습니다.");
				Hit();
			}
		}

		/// <summary>
		/// A null owner is rejected and the previous owner is kept. Otherwise the owner is passed
		/// to every attack entity so their damage is attributed to it.
		/// </summary>
		public void SetOwner(TSCharacter newOwner)
        {
			if (newOwner == null)
			{
				LogWarning("발사체의 시전 캐릭터를 설정할 수 없습니다.");
				return;
			}

            _owner = newOwner;

			if (_attackEntities.IsValid())
			{
				for (int i = 0; i < _attackEntities.Length; i++)
				{
                    _attackEntities[i].SetOwner(Owner);
				}
			}

			LogProgress("발사체의 시전 캐릭터를 설정합니다. {0}", newOwner.GetHierarchyName());
		}

        public void SetTarget(Vital targetVital)
        {
			_targetVital = targetVital;

            LogProgress("발사체의 타겟 바이탈을 설정합니다. {0}", targetVital.GetHierarchyPath());
        }

		public void SpawnCharacter()
		{
			if (!IsActive)
			{
				LogWarning("비활성화된 발사체에서 캐릭터를 생성할 수 없습니다.");
			}

			if (CharacterSpawner != null)
            {
                CharacterSpawner.StartSpawn();
            }
			else
			{
				LogWarning("캐릭터 스포너가 설정되지 않은 발사체에서 캐릭터를 생성할 수 없습니다.");
            }
        }

		public void DespawnMyCharacter()
		{
			if (CharacterSpawner != null)
			{
				CharacterSpawner.DespawnCharacter();
			}
		}

		/// <summary>
		/// Hides the renderer until the end of the current frame, so a freshly placed projectile is
		/// not drawn before it is positioned.
		/// </summary>
		public void LateShowRenderer()
        {
			if (Renderer == null)
			{
				return;
			}

            StartXCoroutine(ProcessLateRenderer());
        }

		private IEnumerator ProcessLateRenderer()
		{
			DeactiveRenderer();
			yield return new WaitForEndOfFrame();
			ActiveRenderer();
		}

		protected void ActiveRenderer()
		{
			Renderer.enabled = true;
            LogProgress("발사체의 랜더러를 활성화합니다.");
        }

		protected void DeactiveRenderer()
		{
			Renderer.enabled = false;
            LogProgress("발사체의 랜더러를 비활성화합니다.");
        }

		/// <summary>
		/// Tests the collider's box at the spawn position against SpawnSecurityCheckLayerMask. It
		/// returns false when the check is off or no collider exists.
		/// </summary>
		protected bool CheckSecurityForCollider()
		{
			if (!SpawnSecurityCheck)
			{
				return false;
			}

			if (ProjectileCollider == null)
			{
				return false;
			}

			Vector2 raycastOrigin = (Vector2)position + ProjectileCollider.offset;
			// bounds is the world-space axis-aligned box, so on a rotated collider it is larger
			// than the collider itself before the angle is applied.
			Vector2 size = ProjectileCollider.bounds.size;
			float angle = transform.rotation.eulerAngles.z;

			if (Physics2D.OverlapBox(raycastOrigin, size, angle, SpawnSecurityCheckLayerMask) != null)
			{
				return true;
			}

			return false;
		}

		public void ActivateCollider()
		{
			if (ProjectileCollider != null)
			{
				ProjectileCollider.enabled = true;
			}
		}

		public void DeactivateCollider()
		{
			if (ProjectileCollider != null)
			{
				ProjectileCollider.enabled = false;
			}
		}

        #region UI Countdown

        /// <summary>
        /// The countdown starts at Duration - CountdownWaitTime rounded to an integer. It uses the
        /// inspector Duration, not the stat-extended _duration. For example, 5 and 1 start at 4.
        /// </summary>
        private void SpawnCountdownText()
        {
            if (UseCountdownText)
            {
                _countdownText = ResourcesManager.SpawnCountdownText(transform);
                if (_countdownText != null)
                {
                    int startNumber = Mathf.RoundToInt(Duration - CountdownWaitTime);
                    _countdownText.StartCountdown(startNumber, CountdownWaitTime);
                }
            }
        }

        private void DespawnCountdownText()
        {
            if (_countdownText != null)
            {
                _countdownText.Despawn();
                _countdownText = null;
            }
        }

        #endregion

        /// <summary>
        /// Only updates while active, with MaxStack above 0 and the current Stack below MaxStack -
        /// 1.
        /// </summary>
        protected void SetStack()
		{
			if (IsActive && MaxStack > 0 && Stack < MaxStack - 1)
			{
                // Elapsed time divided by StackupIntervalTime, minus one and floored at 0. For
                // example, 1.5 s alive with a 0.5 s interval gives 3, so Stack becomes 2.
                int newStack = (Time.time - _spawnTime).SafeDivide(StackupIntervalTime).ToInt();
                Stack = Mathf.Max(0, newStack - 1);
                LogProgress($"발사체의 스택({Stack})을 설정합니다. ");
            }
        }
    }

}
