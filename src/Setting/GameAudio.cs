using BeldeRen;

namespace ObmeRix.Setting
{
    /// <summary>
    /// Sound settings. Every value is kept in GamePrefs, so a change survives the next run. The
    /// volumes are fractions from 0 to 1; the ambience volume is applied on top of the music
    /// volume.
    /// </summary>
    public class GameAudio
    {
        #region Default

        private const float DEFAULT_VOLUME = 1f;

        #endregion

        #region Computational

        private float _masterVolume = DEFAULT_VOLUME;
        private float _musicVolume = DEFAULT_VOLUME;
        private float _ambienceVolume = DEFAULT_VOLUME;
        private float _sfxVolume = DEFAULT_VOLUME;
        private bool _muteMusic;
        private bool _muteSFX;

        public float MasterVolume
        {
            get { return _masterVolume; }
            set { _masterVolume = StoreVolume(GamePrefTypes.AUDIO_MASTER_VOLUME, _masterVolume, value); }
        }

        public float MusicVolume
        {
            get { return _musicVolume; }
            set { _musicVolume = StoreVolume(GamePrefTypes.AUDIO_MUSIC_VOLUME, _musicVolume, value); }
        }

        public float AmbienceVolume
        {
            get { return _ambienceVolume; }
            set { _ambienceVolume = StoreVolume(GamePrefTypes.AUDIO_AMBIENCE_VOLUME, _ambienceVolume, value); }
        }

        public float SFXVolume
        {
            get { return _sfxVolume; }
            set { _sfxVolume = StoreVolume(GamePrefTypes.AUDIO_SFX_VOLUME, _sfxVolume, value); }
        }

        public bool MuteMusic
        {
            get { return _muteMusic; }
            set { _muteMusic = StoreBool(GamePrefTypes.AUDIO_MUTE_MUSIC, _muteMusic, value); }
        }

        public bool MuteSFX
        {
            get { return _muteSFX; }
            set { _muteSFX = StoreBool(GamePrefTypes.AUDIO_MUTE_SFX, _muteSFX, value); }
        }

        /// <summary>
        /// A volume that was never stored keeps its default of full volume; GamePrefs.GetFloat
        /// would read a missing key as 0.
        /// </summary>
        public void Load()
        {
            _masterVolume = LoadVolume(GamePrefTypes.AUDIO_MASTER_VOLUME);
            _musicVolume = LoadVolume(GamePrefTypes.AUDIO_MUSIC_VOLUME);
            _ambienceVolume = LoadVolume(GamePrefTypes.AUDIO_AMBIENCE_VOLUME);
            _sfxVolume = LoadVolume(GamePrefTypes.AUDIO_SFX_VOLUME);
            _muteMusic = GamePrefs.GetBool(GamePrefTypes.AUDIO_MUTE_MUSIC);
            _muteSFX = GamePrefs.GetBool(GamePrefTypes.AUDIO_MUTE_SFX);

            Log.Info(LogTags.Setting, "[Audio] 오디오 설정을 불러옵니다. Master:{0}, Music:{1}, Ambience:{2}, SFX:{3}, MuteMusic:{4}, MuteSFX:{5}",
                _masterVolume, _musicVolume, _ambienceVolume, _sfxVolume, _muteMusic, _muteSFX);
        }

        private static float LoadVolume(GamePrefTypes type)
        {
            if (GamePrefs.HasKey(type))
            {
                return UnityEngine.Mathf.Clamp01(GamePrefs.GetFloat(type));
            }

            return DEFAULT_VOLUME;
        }

        /// <summary>
        /// Sliders write back every frame, so only a changed value is stored.
        /// </summary>
        private static float StoreVolume(GamePrefTypes type, float current, float value)
        {
            value = UnityEngine.Mathf.Clamp01(value);
            if (value != current)
            {
                GamePrefs.SetFloat(type, value);
            }

            return value;
        }

        private static bool StoreBool(GamePrefTypes type, bool current, bool value)
        {
            if (value != current)
            {
                GamePrefs.SetBool(type, value);
            }

            return value;
        }

        #endregion
    }
}
