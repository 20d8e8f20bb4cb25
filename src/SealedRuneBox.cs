/*
 * A sealed box guarded by a child MonsterWave. It is always locked, and activating it activates
 * the wave and wires the wave's completion to Unlock. Operating it while the wave is active but
 * not yet running starts the wave's spawning and deselects the box. Selection is refused while the
 * box is inactive, after it has operated, or while the wave is running.
 */
using ObmeRix.Data;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// 봉인된 룬 상자.
    /// </summary>
    public class SealedRuneBox : BaseBox
    {
        /// <summary>
        /// Child wave whose completion unlocks the box.
        /// </summary>
        public MonsterWave Wave;

        public override void AutoGetComponents()
        {
            Wave = GetComponentInChildren<MonsterWave>();
        }

        public override void AutoSetting()
        {
            Name = MapObjectNames.SealedRuneBox;
        }

        public override void Initialization()
        {
            base.Initialization();
        }

        public override bool DetermineActivate()
        {
            return base.DetermineActivate();
        }

        public override void Activate()
        {
            base.Activate();
            PlaySpawnAnimation();

            if (Wave != null)
            {
                Wave.Activate();
                // The listener is added after the wave is activated, so finishing the wave is what
                // calls Unlock.
                Wave.OnCompleteEvent.AddListener(Unlock);
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
            Wave?.Deactivate();
        }

        public override bool DetermineLock()
        {
            // Always locked; only the wave completion listener hooked in Activate unlocks it.
            return true;
        }

        public override bool TrySelect()
        {
            if (!IsActive && !ActivatedByInteraction)
            {
                LogWarning("비활성화된 오브젝트를 선택할 수 없습니다.");
                return false;
            }
            else if (IsOperated)
            {
                LogWarning("이미 작동한 오브젝트를 선택할 수 없습니다.");
                return false;
            }
            else if (Wave.IsActive && Wave.IsProress)
            {
                LogWarning("웨이브가 진행되는 동안에는 선택할 수 없습니다.");
                return false;
            }

            return true;
        }

        public override bool TryOperate(TSCharacter character = null)
        {
            // An operate attempt on an active, idle wave starts it and drops the selection; the
            // call still continues to the base TryOperate.
            if (Wave.IsActive && !Wave.IsProress)
            {
                Wave.StartSpawn();
                Deselect();
            }

            return base.TryOperate(character);
        }

        public override void Operate()
        {
            base.Operate();          
        }

        public void SetProgressRate(float progressRate)
        {

        }
    }
}
