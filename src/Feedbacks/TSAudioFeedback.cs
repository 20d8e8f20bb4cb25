/*
 * Plays sound effects from a single name or a list of names, and can stop them later. Inspector
 * strings mirror the enums: AutoSetting writes names to strings and OnValidate converts strings
 * back to enums. Playing either plays every listed sound or picks one by the feedback index, looks
 * up its SoundAsset, and starts it as a loop, a one-shot kept across scene loads, or a plain
 * one-shot. Started audio objects go into a list that limits OnlyOneFeedBack playback and that
 * StopSFX stops and clears.
 */
using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Audio;
using ObmeRix.Data;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    public class TSAudioFeedback : TSFeedback
    {
        public SoundNames Name;     // 재생할 효과음의 이름
        public string NameString;

        public bool UseMultipleName;    // 복수의 사운드를 재생할 것 인가?
        public bool PlayAllSounds;      // 모든 사운드 재생, 아닐 경우 확률로 재생
        public SoundNames[] Names;
        public string[] NamesString;

        public bool IsLoop;             // 루프 사용 여부
        public bool DonDestroyOnLoad;   // 씬 변경 시, 사운드를 유지 여부
        public bool OnlyOneFeedBack; // 단일 피드백 재생 / 중복실행 제한

        /// <summary>
        /// Stopping the feedback stops tracked sounds only when this is false; it defaults to true.
        /// </summary>
        public bool DontStopFeedback = true;    // 스톱 기능 사용 여부
        /// <summary>
        /// Ended or destroyed entries are pruned before each new sound starts.
        /// </summary>
        private List<AudioObject> _audioObjects = new List<AudioObject>();  // 재생 중인 오디오 객체들

        public override void AutoSetting()
        {
            if (Name != SoundNames.None)
            {
                NameString = Name.ToString();
            }

            if (Names.IsValidArray())
            {
                NamesString = Names.GetStringArray();
            }
        }

        private void OnValidate()
        {
            // Converts the inspector strings back into the enum fields whenever values change in
            // the editor.
            TSEnumEx.ConvertTo(ref Names, NamesString);
            TSEnumEx.ConvertTo(ref Name, NameString, false);
        }

        protected override void CustomPlayFeedback(Vector3 feedbackPosition, int index, float feedbacksIntensity = 1.0f)
        {
            if (UsingFeedbackPosition)
            {
                feedbackPosition = transform.position;
            }

            // PlayAllSounds matters only together with UseMultipleName. In that case the index
            // argument is ignored and each list entry goes through PlaySFX with its own checks.
            if (UseMultipleName && PlayAllSounds)
            {
                for (int i = 0; i < Names.Length; i++)
                {
                    PlaySFX(GetSoundName(i), feedbackPosition);
                }
            }
            else
            {
                PlaySFX(GetSoundName(index), feedbackPosition);
            }
        }

        protected override void CustomStopFeedback(Vector3 position, float feedbacksIntensity = 1.0f)
        {
            base.CustomStopFeedback(position, feedbacksIntensity);

            if (!DontStopFeedback)
            {
                StopSFX();
            }
        }

        private void PlaySFX(SoundNames soundName, Vector3 feedbackPosition)
        {
            // None is skipped silently, while a name without a valid asset logs a warning and
            // plays nothing.
            if (soundName == SoundNames.None)
            {
                return;
            }

            SoundAsset soundAsset = ScriptableDataManager.FindSound(soundName);
            if (!soundAsset.IsValid())
            {
                Log.Warning(LogTags.Audio, "효과음({0})을 찾을 수 없어 재생할 수 없습니다.", soundName);
                return;
            }

            // Sounds that have ended leave the list first. With OnlyOneFeedBack, nothing new plays
            // while a tracked sound still plays.
            _audioObjects.RemoveAll(sound => sound == null || !sound.IsPlaying);
            if (OnlyOneFeedBack && _audioObjects.IsValid())
            {
                Log.Warning(LogTags.Audio, "단일 효과음({0})입니다. 재생 중인 효과음이 있어 재생할 수 없습니다.", soundName);
                return;
            }

            AudioObject audioObject = null;
            // The asset's own IsLoop chooses the looping path; DonDestroyOnLoad is consulted only
            // for one-shots.
            if (soundAsset.IsLoop)
            {
                audioObject = AudioManager.Instance.PlaySFXLoop(soundAsset, feedbackPosition);
            }
            else
            {
                if (DonDestroyOnLoad)
                {
                    audioObject = AudioManager.Instance.PlayDonDestoryedSFXOneShot(soundAsset, feedbackPosition);
                }
                else
                {
                    audioObject = AudioManager.Instance.PlaySFXOneShot(soundAsset, feedbackPosition);
                }
            }

            // Only non-null results are tracked, so only those can be stopped later.
            if (audioObject != null)
            {
                _audioObjects.Add(audioObject);
            }
        }

        private void StopSFX()
        {
            if (_audioObjects.IsValid())
            {
                for (int i = 0; i < _audioObjects.Count; i++)
                {
                    AudioManager.Instance.StopSFX(_audioObjects[i]);
                }

                // After clearing, a later stop does nothing until new sounds are played.
                _audioObjects.Clear();
            }
        }

        /// <summary> 확률로 재생하기 위한 재생 순번을 가져옴 </summary>
        private SoundNames GetSoundName(int index)
        {
            // With UseMultipleName, an index in range picks that entry. An out-of-range index logs
            // an error and falls back to the first entry, for example index 5 with three names
            // gives Names[0]. An empty list returns Name, logging first when Name is set. Without
            // UseMultipleName the index is ignored and Name is returned.
            if (UseMultipleName)
            {
                if (Names.Length > index && index >= 0)
                {
                    return Names[index];
                }
                else if (Names.Length > 0)
                {
                    Log.Error("설정된 인덱스의 효과음이 설정되지 않았습니다. 후보 중 첫번째 효과음을 재생합니다. {0}", Names[0]);
                    return Names[0];
                }
                else if (Name != SoundNames.None)
                {
                    Log.Error("설정된 인덱스의 효과음이 설정되지 않았습니다. 단일 효과음을 재생합니다. {0}", Name);
                }
            }

            return Name;
        }
    }
}
