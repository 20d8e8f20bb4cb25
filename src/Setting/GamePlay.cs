/*
 * Play options are each kept in a private field that has a default, and GamePrefs stores them.
 * Every public setter passes the old and new values to Store, which writes GamePrefs only when the
 * value differs, and the field then takes Store's return value. Load reads each stored key through
 * the Load helper and uses the field's current value as the fallback. A key that was never written
 * therefore leaves the field at its initializer. ShowItemOptionCompare and HideUserInterface have
 * no key, so neither Load nor Store touches them.
 */
using BeldeRen;

namespace ObmeRix.Setting
{
    /// <summary>
    /// Play options. The option-menu values are kept in GamePrefs; HideUserInterface and
    /// ShowItemOptionCompare are views of the moment and start off on every run.
    /// </summary>
    public class GamePlay
    {
        #region Computational

        /// <summary>
        /// The first six options start on and the four Show options below start off. On a fresh
        /// install with no keys, Load keeps CameraShake true and ShowMonsterLifeText false.
        /// </summary>
        private bool _cameraShake = true;
        private bool _vibration = true;
        private bool _useTutorial = true;
        private bool _useDamageText = true;
        private bool _useStateEffectText = true;
        private bool _useMonsterGauge = true;
        private bool _showMonsterLifeText;
        private bool _showItemOptionRange;
        private bool _showInvulnerableRenderer;
        private bool _showMonsterAttackCooldown;

        public bool CameraShake
        {
            get { return _cameraShake; }
            // Every setter uses the same shape: the field always ends up holding the requested
            // value, and GamePrefs is written only when that value is new.
            set { _cameraShake = Store(GamePrefTypes.PLAY_CAMERA_SHAKE, _cameraShake, value); }
        }

        public bool Vibration
        {
            get { return _vibration; }
            set { _vibration = Store(GamePrefTypes.PLAY_VIBRATION, _vibration, value); }
        }

        public bool UseTutorial
        {
            get { return _useTutorial; }
            set { _useTutorial = Store(GamePrefTypes.PLAY_USE_TUTORIAL, _useTutorial, value); }
        }

        public bool UseDamageText
        {
            get { return _useDamageText; }
            set { _useDamageText = Store(GamePrefTypes.PLAY_USE_DAMAGE_TEXT, _useDamageText, value); }
        }

        public bool UseStateEffectText
        {
            get { return _useStateEffectText; }
            set { _useStateEffectText = Store(GamePrefTypes.PLAY_USE_STATE_EFFECT_TEXT, _useStateEffectText, value); }
        }

        public bool UseMonsterGauge
        {
            get { return _useMonsterGauge; }
            set { _useMonsterGauge = Store(GamePrefTypes.PLAY_USE_MONSTER_GAUGE, _useMonsterGauge, value); }
        }

        public bool ShowMonsterLifeText
        {
            get { return _showMonsterLifeText; }
            set { _showMonsterLifeText = Store(GamePrefTypes.PLAY_SHOW_MONSTER_LIFE_TEXT, _showMonsterLifeText, value); }
        }

        public bool ShowItemOptionRange
        {
            get { return _showItemOptionRange; }
            set { _showItemOptionRange = Store(GamePrefTypes.PLAY_SHOW_ITEM_OPTION_RANGE, _showItemOptionRange, value); }
        }

        public bool ShowInvulnerableRenderer
        {
            get { return _showInvulnerableRenderer; }
            set { _showInvulnerableRenderer = Store(GamePrefTypes.PLAY_SHOW_INVULNERABLE_RENDERER, _showInvulnerableRenderer, value); }
        }

        public bool ShowMonsterAttackCooldown
        {
            get { return _showMonsterAttackCooldown; }
            set { _showMonsterAttackCooldown = Store(GamePrefTypes.PLAY_SHOW_MONSTER_ATTACK_COOLDOWN, _showMonsterAttackCooldown, value); }
        }

        /// <summary>
        /// These two are plain auto-properties with no GamePrefs key, so they are false at the
        /// start of every run.
        /// </summary>
        public bool ShowItemOptionCompare { get; set; }

        public bool HideUserInterface { get; set; }

        /// <summary>
        /// A value that was never stored keeps its default.
        /// </summary>
        public void Load()
        {
            // Each call passes the field itself as the default. A missing key leaves the field
            // unchanged, which is the initializer value when Load runs before any setter.
            _cameraShake = Load(GamePrefTypes.PLAY_CAMERA_SHAKE, _cameraShake);
            _vibration = Load(GamePrefTypes.PLAY_VIBRATION, _vibration);
            _useTutorial = Load(GamePrefTypes.PLAY_USE_TUTORIAL, _useTutorial);
            _useDamageText = Load(GamePrefTypes.PLAY_USE_DAMAGE_TEXT, _useDamageText);
            _useStateEffectText = Load(GamePrefTypes.PLAY_USE_STATE_EFFECT_TEXT, _useStateEffectText);
            _useMonsterGauge = Load(GamePrefTypes.PLAY_USE_MONSTER_GAUGE, _useMonsterGauge);
            _showMonsterLifeText = Load(GamePrefTypes.PLAY_SHOW_MONSTER_LIFE_TEXT, _showMonsterLifeText);
            _showItemOptionRange = Load(GamePrefTypes.PLAY_SHOW_ITEM_OPTION_RANGE, _showItemOptionRange);
            _showInvulnerableRenderer = Load(GamePrefTypes.PLAY_SHOW_INVULNERABLE_RENDERER, _showInvulnerableRenderer);
            _showMonsterAttackCooldown = Load(GamePrefTypes.PLAY_SHOW_MONSTER_ATTACK_COOLDOWN, _showMonsterAttackCooldown);

            Log.Info(LogTags.Setting, "[Play] 게임플레이 설정을 불러옵니다.");
        }

        /// <summary>
        /// Reads the stored bool only when the key exists, otherwise it returns defaultValue. For
        /// example, if UseTutorial was never saved, it stays true.
        /// </summary>
        private static bool Load(GamePrefTypes type, bool defaultValue)
        {
            if (GamePrefs.HasKey(type))
            {
                return GamePrefs.GetBool(type);
            }

            return defaultValue;
        }

        /// <summary>
        /// The developer panel writes its toggles back every frame, so only a changed value is
        /// stored.
        /// </summary>
        private static bool Store(GamePrefTypes type, bool current, bool value)
        {
            // Setting the same value twice writes nothing the second time. The caller's value is
            // returned either way, so the field and GamePrefs agree.
            if (value != current)
            {
                GamePrefs.SetBool(type, value);
            }

            return value;
        }

        #endregion
    }
}
