/*
 * A plain treasure box that, when operated, starts its drop spawner and plays the open sound after
 * the spawner's SpawnDelayTime.
 */
using ObmeRix.Audio;
using ObmeRix.Data;
using UnityEngine;

namespace ObmeRix
{
    public class TreasureBox : BaseBox
    {
        public override void AutoSetting()
        {
            Name = MapObjectNames.TreasureBox;
        }

        /// <summary>
        /// Empty override, so the base AutoNaming does not run for this box.
        /// </summary>
        public override void AutoNaming()
        {
        }

        protected override void OnOperate()
        {
            base.OnOperate();

            if (DropObjectSpawner != null)
            {
                CoroutineNextTimer(DropObjectSpawner.SpawnDelayTime, PlayOpenSFX);
                DropObjectSpawner.StartDrop();
            }
        }

        private void PlayOpenSFX()
        {
            // 보물상자 여는 소리를 재생합니다.
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Open_Artifact_UniqueSlot);
        }
    }
}
