using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Feedbacks;
using ObmeRix.Setting;
using UnityEngine;

namespace ObmeRix.Audio
{
    /// <summary>
    /// Plays the game's sounds: one BGM and one ambience track, kept on child objects that
    /// survive scene loads, and sound effects, each on its own AudioObject. A sound effect is
    /// named by SoundNames and found through ScriptableDataManager.FindSound. Volumes follow
    /// GameSetting's audio values per channel.
    /// </summary>
    public class AudioManager : SingletonMonoBehaviour<AudioManager>
    {
        private const string BGM_OBJECT_NAME = "BGM";
        private const string AMBIENCE_OBJECT_NAME = "Ambience";

        public AudioObject BGMAudioObject { get; private set; }

        public AudioObject AmbienceAudioObject { get; private set; }

        #region Volume

        /// <summary>
        /// The setting volume of a channel: master times the channel's volume, with the ambience
        /// volume on top of the music volume. A muted channel gives 0.
        /// </summary>
        public static float GetVolume(AudioTypes type)
        {
            GameAudio setting = Singleton<GameSetting>.Instance.Audio;
            switch (type)
            {
                case AudioTypes.Music:
                    return setting.MuteMusic ? 0f : setting.MasterVolume * setting.MusicVolume;

                case AudioTypes.Ambience:
                    return setting.MuteMusic ? 0f : setting.MasterVolume * setting.MusicVolume * setting.AmbienceVolume;

                case AudioTypes.SFX:
                    return setting.MuteSFX ? 0f : setting.MasterVolume * setting.SFXVolume;

                default:
                    return setting.MasterVolume;
            }
        }

        #endregion

        #region BGM

        public void PlayBGM(AudioClip clip)
        {
            if (clip == null)
            {
                return;
            }

            if (BGMAudioObject == null)
            {
                BGMAudioObject = CreateTrack(BGM_OBJECT_NAME, AudioTypes.Music);
            }

            BGMAudioObject.Setup(AudioTypes.Music, clip, 1f, true, false);
            BGMAudioObject.Play();

            Log.Info(LogTags.Audio, "[AudioManager] 배경음을 재생합니다. {0}", clip.name);
        }

        /// <summary>
        /// True when the clip is not the one playing now (a stopped or faded-out track counts as
        /// not playing).
        /// </summary>
        public bool TryChangeBGMClip(AudioClip clip)
        {
            return TryChangeClip(BGMAudioObject, clip);
        }

        /// <summary>
        /// Fades the playing BGM out and the new clip in. Without a BGM track it plays at once.
        /// </summary>
        public void StartChangeBGM(AudioClip clip)
        {
            if (clip == null)
            {
                return;
            }

            if (BGMAudioObject == null)
            {
                PlayBGM(clip);
                return;
            }

            BGMAudioObject.ChangeClip(clip);
            Log.Info(LogTags.Audio, "[AudioManager] 배경음을 변경합니다. {0}", clip.name);
        }

        public void StopBGM()
        {
            if (BGMAudioObject != null)
            {
                BGMAudioObject.Release();
                BGMAudioObject = null;
            }
        }

        #endregion

        #region Ambience

        public void PlayAmbience(AudioClip clip)
        {
            if (clip == null)
            {
                return;
            }

            if (AmbienceAudioObject == null)
            {
                AmbienceAudioObject = CreateTrack(AMBIENCE_OBJECT_NAME, AudioTypes.Ambience);
            }

            AmbienceAudioObject.Setup(AudioTypes.Ambience, clip, 1f, true, false);
            AmbienceAudioObject.Play();

            Log.Info(LogTags.Audio, "[AudioManager] 환경음을 재생합니다. {0}", clip.name);
        }

        public bool TryChangeAmbienceClip(AudioClip clip)
        {
            return TryChangeClip(AmbienceAudioObject, clip);
        }

        /// <summary>
        /// Switches the ambience at once and fades the new clip in.
        /// </summary>
        public void ChangeAmbienceClip(AudioClip clip)
        {
            if (clip == null)
            {
                return;
            }

            if (AmbienceAudioObject == null)
            {
                PlayAmbience(clip);
                return;
            }

            AmbienceAudioObject.Stop();
            AmbienceAudioObject.Setup(AudioTypes.Ambience, clip, 1f, true, false);
            AmbienceAudioObject.FadeIn();
        }

        public void StopAmbience()
        {
            if (AmbienceAudioObject != null)
            {
                AmbienceAudioObject.Release();
                AmbienceAudioObject = null;
            }
        }

        #endregion

        #region SFX

        /// <summary>
        /// Plays at this manager's position; the game's effects are not positional.
        /// </summary>
        public AudioObject PlaySFXOneShot(SoundNames soundName)
        {
            return PlaySFXOneShot(soundName, position);
        }

        public AudioObject PlaySFXOneShot(SoundNames soundName, Vector3 soundPosition)
        {
            if (soundName == SoundNames.None)
            {
                return null;
            }

            SoundAsset soundAsset = ScriptableDataManager.FindSound(soundName);
            if (!soundAsset.IsValid())
            {
                Log.Warning(LogTags.Audio, "효과음({0})을 찾을 수 없어 재생할 수 없습니다.", soundName);
                return null;
            }

            return PlaySFXOneShot(soundAsset, soundPosition);
        }

        public AudioObject PlaySFXOneShot(SoundAsset soundAsset, Vector3 soundPosition)
        {
            return SpawnSFX(soundAsset, soundPosition, false, false);
        }

        /// <summary>
        /// Loops until StopSFX. Like every sound effect it ends with its scene.
        /// </summary>
        public AudioObject PlaySFXLoop(SoundAsset soundAsset, Vector3 soundPosition)
        {
            return SpawnSFX(soundAsset, soundPosition, true, false);
        }

        /// <summary>
        /// A one-shot that keeps playing through a scene load.
        /// </summary>
        public AudioObject PlayDonDestoryedSFXOneShot(SoundAsset soundAsset, Vector3 soundPosition)
        {
            return SpawnSFX(soundAsset, soundPosition, false, true);
        }

        /// <summary>
        /// An effect that already ended (and released itself) is ignored.
        /// </summary>
        public void StopSFX(AudioObject audioObject)
        {
            if (audioObject == null)
            {
                return;
            }

            audioObject.Release();
        }

        private AudioObject SpawnSFX(SoundAsset soundAsset, Vector3 soundPosition, bool isLoop, bool dontDestroyOnLoad)
        {
            if (soundAsset == null || soundAsset.Clip == null)
            {
                return null;
            }

            GameObject sfxObject = new GameObject("SFX " + soundAsset.name);
            sfxObject.transform.position = soundPosition;
            if (dontDestroyOnLoad)
            {
                DontDestroyOnLoad(sfxObject);
            }

            AudioObject audioObject = sfxObject.AddComponent<AudioObject>();
            audioObject.Setup(AudioTypes.SFX, soundAsset.Clip, soundAsset.Volume, isLoop, !isLoop);
            audioObject.Play();

            Log.Progress(LogTags.Audio, "[AudioManager] 효과음을 재생합니다. {0}", soundAsset.name);
            return audioObject;
        }

        #endregion

        #region Track

        private AudioObject CreateTrack(string objectName, AudioTypes type)
        {
            GameObject trackObject = new GameObject(objectName);
            trackObject.transform.SetParent(transform, false);

            AudioObject audioObject = trackObject.AddComponent<AudioObject>();
            audioObject.Setup(type, null, 1f, true, false);
            return audioObject;
        }

        private static bool TryChangeClip(AudioObject track, AudioClip clip)
        {
            if (clip == null)
            {
                return false;
            }

            if (track == null || !track.IsPlaying)
            {
                return true;
            }

            return track.Clip != clip;
        }

        #endregion
    }
}
