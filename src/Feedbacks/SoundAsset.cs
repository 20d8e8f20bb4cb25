using ObmeRix.Data;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    /// <summary>
    /// 효과음 스크립터블 오브젝트.
    /// ScriptableDataManager keys it by its file name, which is the SoundNames member it plays.
    /// </summary>
    [CreateAssetMenu(fileName = "Sound", menuName = "ObmeRix/Scriptable/Sound")]
    public class SoundAsset : XScriptableObject
    {
        public AudioClip Clip;

        /// <summary>
        /// The sound's own volume from 0 to 1, applied under the SFX volume of the settings.
        /// </summary>
        [Range(0f, 1f)]
        public float Volume = 1f;

        /// <summary>
        /// A looping sound plays until it is stopped.
        /// </summary>
        public bool IsLoop;

        public override void OnLoadData()
        {
            base.OnLoadData();

            if (Clip == null)
            {
                BeldeRen.Log.Warning(LogTags.Audio, "[SoundAsset] 오디오 클립이 설정되지 않았습니다. {0}", name);
            }
        }
    }
}
