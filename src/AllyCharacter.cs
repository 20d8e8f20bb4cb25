/*
 * Defines the allied character. It places itself on the ally layer and targets monsters, fixes its
 * level at 1, and adds the stat values from its character data as given. It stays registered with
 * the character manager from initialization until despawn, and its brain is reset when a battle
 * starts and deactivated when it dies.
 */
using BeldeRen;

namespace ObmeRix
{
    public class AllyCharacter : TSCharacter
    {
        public override void AutoSetting()
        {
            RefreshGameLayer();
        }

        protected override void RefreshGameLayer()
        {
            base.RefreshGameLayer();

            Layer = GameLayers.Ally.ToInt32();
            TargetMask = GameLayerMasks.Monster;

            if (MyVital != null)
            {
                // The vital object takes the same layer as the character.
                MyVital.Layer = Layer;
            }
        }

        public override void Initialization()
        {
            // Level is set before base initialization so anything computed there from Level sees
            // 1.
            SetupLevel();

            base.Initialization();

            CharacterManager.Instance.RegisterAlly(this);
        }

        public override void SetupLevel()
        {
            Level = 1;
        }

        public override void OnBattle()
        {
            base.OnBattle();

            Brain?.ResetBrain();
        }

        public override void AddCharacterStats()
        {
            base.AddCharacterStats();

            if (DataValidator.IsValid(DataCharacter))
            {
                for (int i = 0; i < DataCharacter.Stats.Length; i++)
                {
                    // Entries named None or holding a zero value are skipped, and the others are
                    // added without any growth by level, unlike monsters.
                    if (DataCharacter.Stats[i] != StatNames.None &&
                        !DataCharacter.StatValues[i].IsZero())
                    {
                        Stat.Add(DataCharacter.Stats[i], DataCharacter.StatValues[i]);
                    }
                }
            }
            else
            {
                LogError("캐릭터 능력치 정보를 읽어오지 못했습니다. 기본 능력치를 설정할 수 없습니다.");
            }
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            Brain?.Deactivate();
        }

        public override void OnDespawn()
        {
            base.OnDespawn();

            // Removes the registration made in Initialization.
            CharacterManager.Instance.UnregisterAlly(this);
        }
    }
}
