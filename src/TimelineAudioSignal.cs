/*
 * Targets for timeline or animation signals that play, switch, stop or fade background music and
 * play one-shot effects through the AudioManager singleton. Effect names are kept twice: as
 * SoundNames values and as strings. AutoSetting copies enum values to strings, and OnValidate
 * converts the strings back into Names, so edits to the strings win.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class TimelineAudioSignal : XBehaviour
    {
        public AudioClip[] BGMClips;

        public SoundNames[] Names;
        /// <summary>
        /// String copy of Names.
        /// </summary>
        public string[] NamesString;

        public override void AutoSetting()
        {
            if (DataValidator.IsValidArray(Names))
            {
                NamesString = Names.GetStringArray<SoundNames>();
            }
        }

        private void OnValidate()
        {
            // Unity calls OnValidate in the editor when serialized values change, rebuilding Names
            // from NamesString.
            TSEnumEx.ConvertTo<SoundNames>(ref Names, NamesString);
        }

        public override void AutoNaming()
        {
        }

        public void PlayBGM(int index)
        {
            // An index past the end is ignored; the index must not be negative, since only the
            // upper bound is checked.
            if (BGMClips != null
                && BGMClips.Length > index)
            {
                AudioClip clip = BGMClips[index];

                // With no BGM object the clip is played directly; otherwise it switches only when
                // TryChangeBGMClip accepts the clip, stopping the current track first.
                if (SingletonMonoBehaviour<Audio.AudioManager>.Instance.BGMAudioObject == null)
                {
                    SingletonMonoBehaviour<Audio.AudioManager>.Instance.PlayBGM(clip);
                }
                else
                {
                    if (SingletonMonoBehaviour<Audio.AudioManager>.Instance.TryChangeBGMClip(clip))
                    {
                        SingletonMonoBehaviour<Audio.AudioManager>.Instance.StopBGM();
                        SingletonMonoBehaviour<Audio.AudioManager>.Instance.StartChangeBGM(clip);
                    }
                }
            }
        }

        public void StopBGM()
        {
            SingletonMonoBehaviour<Audio.AudioManager>.Instance.StopBGM();
        }

        public void FadeOutBGM()
        {
            if (SingletonMonoBehaviour<Audio.AudioManager>.Instance.BGMAudioObject != null)
            {
                SingletonMonoBehaviour<Audio.AudioManager>.Instance.BGMAudioObject.FadeOut(isStop: true);
            }
        }

        public void PlaySFXOneShot(int index)
        {
            SoundNames soundName = GetSoundName(index);
            // None is returned when no effect can be chosen, and then nothing plays.
            if (soundName == SoundNames.None)
            {
                return;
            }

            SingletonMonoBehaviour<Audio.AudioManager>.Instance.PlaySFXOneShot(soundName);
        }

        /// <summary>
        /// With Names holding 3 entries, index 1 returns Names[1]; index 5 logs an error and falls
        /// back to Names[0]; an empty array gives None.
        /// </summary>
        private SoundNames GetSoundName(int index)
        {
            if (Names.Length > index)
            {
                return Names[index];
            }

            if (Names.Length > 0)
            {
                Log.Error("설정된 인덱스의 효과음이 설정되지 않았습니다. 후보 중 첫번째 효과음을 재생합니다. {0}", Names[0]);

                return Names[0];
            }

            return SoundNames.None;
        }
    }
}
