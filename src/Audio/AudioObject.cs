using System.Collections;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Audio
{
    /// <summary>
    /// One sound that AudioManager plays: an AudioSource on its own object with the channel
    /// (AudioTypes) whose setting volume it follows. Its volume is its own volume times the fade
    /// times the channel volume, refreshed every frame so a settings change is heard at once.
    /// An object set up with releaseOnEnd destroys itself when its clip has finished.
    /// </summary>
    public class AudioObject : XBehaviour
    {
        private const float FADE_DURATION = 1f;

        public AudioSource Source;

        private float _fade = 1f;
        private bool _isPlayed;
        private bool _isReleased;
        private Coroutine _fadeCoroutine;

        public AudioTypes Type { get; private set; }

        /// <summary>
        /// The sound's own volume from 0 to 1 (a SoundAsset's volume, 1 for music).
        /// </summary>
        public float Volume { get; private set; } = 1f;

        public bool ReleaseOnEnd { get; private set; }

        public AudioClip Clip => Source != null ? Source.clip : null;

        public bool IsPlaying => Source != null && Source.isPlaying;

        public override void AutoGetComponents()
        {
            Source = GetComponent<AudioSource>();
        }

        private void Awake()
        {
            if (Source == null)
            {
                Source = GetComponent<AudioSource>();
                if (Source == null)
                {
                    Source = gameObject.AddComponent<AudioSource>();
                }
            }

            Source.playOnAwake = false;
        }

        public void Setup(AudioTypes type, AudioClip clip, float volume, bool isLoop, bool releaseOnEnd)
        {
            Type = type;
            Volume = Mathf.Clamp01(volume);
            ReleaseOnEnd = releaseOnEnd;

            Source.clip = clip;
            Source.loop = isLoop;

            RefreshVolume();
        }

        /// <summary>
        /// Plays the clip from its start at full fade.
        /// </summary>
        public void Play()
        {
            StopXCoroutine(ref _fadeCoroutine);
            _fade = 1f;
            RefreshVolume();

            Source.Play();
            _isPlayed = true;
        }

        public void Stop()
        {
            StopXCoroutine(ref _fadeCoroutine);
            Source.Stop();
        }

        /// <summary>
        /// Starts the clip silent and raises it to full volume over FADE_DURATION seconds of real
        /// time.
        /// </summary>
        public void FadeIn()
        {
            Play();
            _fade = 0f;
            RefreshVolume();

            StartFade(1f, false);
        }

        /// <summary>
        /// Lowers the volume to silence over FADE_DURATION seconds of real time. With isStop the
        /// clip stops at the end; otherwise it keeps running silent.
        /// </summary>
        public void FadeOut(bool isStop)
        {
            StartFade(0f, isStop);
        }

        /// <summary>
        /// Fades the playing clip out, then plays the new clip and fades it in. A silent object
        /// switches at once.
        /// </summary>
        public void ChangeClip(AudioClip clip)
        {
            StopXCoroutine(ref _fadeCoroutine);
            if (IsPlaying)
            {
                _fadeCoroutine = StartXCoroutine(ProcessChangeClip(clip));
            }
            else
            {
                Source.clip = clip;
                FadeIn();
            }
        }

        /// <summary>
        /// Stops the sound and destroys its object.
        /// </summary>
        public void Release()
        {
            if (_isReleased)
            {
                return;
            }

            _isReleased = true;
            Stop();
            Destroy(gameObject);
        }

        private void Update()
        {
            RefreshVolume();

            if (ReleaseOnEnd && _isPlayed && !Source.isPlaying)
            {
                Release();
            }
        }

        private void RefreshVolume()
        {
            if (Source != null)
            {
                Source.volume = Volume * _fade * AudioManager.GetVolume(Type);
            }
        }

        private void StartFade(float target, bool isStop)
        {
            StopXCoroutine(ref _fadeCoroutine);
            _fadeCoroutine = StartXCoroutine(ProcessFade(target, isStop));
            if (_fadeCoroutine == null)
            {
                // An inactive object cannot run the fade, so it takes the end value at once.
                SetFadeEnd(target, isStop);
            }
        }

        private IEnumerator ProcessFade(float target, bool isStop)
        {
            float start = _fade;
            float elapsed = 0f;
            while (elapsed < FADE_DURATION)
            {
                yield return null;

                elapsed += Time.unscaledDeltaTime;
                _fade = Mathf.Lerp(start, target, elapsed / FADE_DURATION);
                RefreshVolume();
            }

            _fadeCoroutine = null;
            SetFadeEnd(target, isStop);
        }

        private IEnumerator ProcessChangeClip(AudioClip clip)
        {
            yield return ProcessFade(0f, true);

            Source.clip = clip;
            FadeIn();
        }

        private void SetFadeEnd(float target, bool isStop)
        {
            _fade = target;
            RefreshVolume();

            if (isStop)
            {
                Source.Stop();
            }
        }
    }
}
