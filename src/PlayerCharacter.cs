using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 플레이어 캐릭터. 입력을 받으며, 초기화하면 CharacterManager의 플레이어로 등록됩니다.
    /// 레벨은 선택된 캐릭터 정보(VCharacter)를 따르고, 기본 능력치는 캐릭터 데이터의 레벨별 값입니다.
    /// </summary>
    public class PlayerCharacter : TSCharacter
    {
        public override bool IsPlayer
        {
            get { return true; }
        }

        public override void Initialization()
        {
            SetupLevel();

            base.Initialization();

            Singleton<CharacterManager>.Instance.RegisterPlayer(this);

            // The worn equipment and the saved relics, soul gems, essences, elixir and food add
            // their stats to the registered player, so this follows the registration; the stats
            // were cleared above, so nothing is added twice.
            ProfileInfo?.Inventory.RefreshEquipedItemStats(Name);
            if (CharacterInfo != null)
            {
                CharacterInfo.Relic.RefreshRelicStats();
                CharacterInfo.SoulGem.ApplyEffectsOfSoulGems();
                CharacterInfo.Essence.AddEffects();
                CharacterInfo.Elixir.ApplyElixirStat();
                CharacterInfo.Food.AddEffects();
            }
        }

        /// <summary> 선택된 캐릭터 정보의 레벨을 씁니다. 정보가 없으면 지금 레벨을 둡니다. </summary>
        public override void SetupLevel()
        {
            if (CharacterInfo != null)
            {
                Level = Mathf.Max(1, CharacterInfo.Level);
            }

            base.SetupLevel();
        }

        protected override void RefreshGameLayer()
        {
            base.RefreshGameLayer();

            Camp = CharacterCamps.Player;
            Layer = TSLayers.Player;
            TargetMask = GameLayerMasks.Monster;
        }

        public override void AddCharacterStats()
        {
            base.AddCharacterStats();

            AddLevelStats();
        }

        /// <summary>
        /// 캐릭터 데이터의 기본 능력치에 레벨마다 성장치를 더한 값을 더합니다.
        /// 레벨이 바뀌면 오르거나 내려간 레벨의 성장치만 더하거나 뺍니다.
        /// </summary>
        private void AddLevelStats()
        {
            if (Stat == null || !DataValidator.IsValid(DataCharacter))
            {
                return;
            }

            for (int i = 0; i < DataCharacter.Stats.Length; i++)
            {
                if (DataCharacter.Stats[i] == StatNames.None)
                {
                    continue;
                }

                float value = DataCharacter.StatValues[i].GetValueByLevel(DataCharacter.GrowStatValues[i], Level);
                if (!value.IsZero())
                {
                    Stat.Add(DataCharacter.Stats[i], value, this);
                }
            }
        }

        /// <summary> 캐릭터 정보의 레벨이 오르면 불립니다. 오른 레벨마다 성장치를 더하므로 쓴 생명력과 자원은 그대로 남습니다. </summary>
        public void OnLevelup()
        {
            int previousLevel = Level;
            SetupLevel();
            for (int i = previousLevel; i < Level; i++)
            {
                Stat.OnLevelUp();
            }
        }

        /// <summary> 캐릭터 정보의 레벨이 내려가면 불립니다. 내려간 레벨마다 성장치를 뺍니다. </summary>
        public void OnLevelDown()
        {
            int previousLevel = Level;
            SetupLevel();
            for (int i = 0; i < DataCharacter.Stats.Length; i++)
            {
                Stat.Add(DataCharacter.Stats[i], -DataCharacter.GrowStatValues[i] * (previousLevel - Level));
            }
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            GlobalEvent.Send(GlobalEventType.PLAYER_CHARACTER_DEATH);
        }
    }
}
