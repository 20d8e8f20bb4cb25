/*
 * Turns a monster into an elite when a battle starts. It grants a max-resource buff and draws one
 * elemental skill from a deck shared by all elites. At higher difficulty it also adds buff and
 * resistance skills, then shows an elemental aura and binds the elite gauge. Every skill it adds
 * is recorded, so that on death each one can be deactivated, stripped of passives and reset, and
 * the aura is despawned at the same time.
 */
using System;
using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.UserInterface;

namespace ObmeRix
{
    public class EliteCharacter : MonsterCharacter
    {
        private List<SkillNames> _eliteSkills = new List<SkillNames>();
        private VFX _elementalVFX;
        /// <summary>
        /// Static, so one deck is shared by every elite instance and draws carry over between them
        /// until it is refilled.
        /// </summary>
        private static Deck<SkillNames> EliteSkillDeck { get; set; }

        public override void Initialization()
        {
            base.Initialization();

            SetupElementalSkill();
        }

        public override void OnBattle()
        {
            base.OnBattle();

            // The three additions run before Attack.RegisterAll is called, and the gauge is bound
            // to this elite last.
            AddMaxManaBuff();
            AddElementalSkill();
            AddAnotherSkills();
            Attack?.RegisterAll();

            SetCharacterOfGauge();
        }

        protected override void OnDeath()
        {
            base.OnDeath();

            ClearEliteSkill();
            DespawnEliteVFX();
        }

        private void SetupElementalSkill()
        {
            if (EliteSkillDeck == null)
            {
                EliteSkillDeck = new Deck<SkillNames>();
            }

            // The twelve skills below are loaded and shuffled only when the deck reports zero
            // entries; a non-empty deck is left as it is.
            if (EliteSkillDeck.Count.Equals(0))
            {
                EliteSkillDeck.AddRange(new SkillNames[]
                {
                    SkillNames.Mon_Concussion, //- 물리 스킬
                    SkillNames.Mon_FireBlast,
                    SkillNames.Mon_Fireball,
                    SkillNames.Mon_ColdBlast,
                    SkillNames.Mon_ColdRay,
                    SkillNames.Mon_ColdAura,
                    SkillNames.Mon_Lightning,
                    SkillNames.Mon_ToxicAttacks,
                    SkillNames.Mon_ToxicProjectile,
                    SkillNames.Mon_DarkCurses,
                    SkillNames.Mon_DarkMagicCircle, // 어둠(0.5초 후 공허 피해)
                    SkillNames.Mon_Bleed, //- 출혈(주는 피해 증가)
                });

                if (EliteSkillDeck.Count > 1)
                {
                    EliteSkillDeck.Shuffle();
                }
            }
        }

        private void AddElementalSkill()
        {
            if (Skill != null)
            {
                // NOTE: 모든 마법 스킬은 누굴 타겟으로 설정해도 원형(랜덤한 좌표)으로만 발사됩니다. 
                // 몬스터의 Elemental 스킬을 Spawn한 후, 유니크를 활성화하고 정보를 확인하면 마법 스킬은 '원형'으로 공격합니다. 원래 그런 기획이라 문제되는 부분은 없습니다.
                // 다만, 소환 몬스터처럼 '발사체'를 '히트 대상 슬롯'에 따라 슬롯 가능 여부를 판단하는 경우,
                // 팔라딘처럼 파티 대상 슬롯을 Other로 설정해도 일부 효과만 보는 버그가 발생합니다. 해당 몬스터는 HitSlot을 Player로 변경해서 해결합니다.

                SetupElementalSkill();
                // Initialization already prepared the deck, but it is checked again before each
                // pick so an empty deck is refilled first.
                var skillName = EliteSkillDeck.Pick();
                Skill.Add(skillName);

                // The skill is recorded even when its data is invalid, so it is still cleared on
                // death; only the aura and the immediate activation depend on the data.
                var skillData = JsonDataManager.FindSkillDataClone(skillName);
                if (DataValidator.IsValid(skillData))
                {
                    // NOTE: 원소 공격은 하나만 있으므로 하나만 적용합니다.
                    SpawnEliteVFX(skillData.Elements);
                    DoCastElementalSkill(skillName, skillData.AcitavteOnInit);
                }

                _eliteSkills.Add(skillName);
            }
        }

        private void DoCastElementalSkill(SkillNames elementalSkill, bool acitavteOnInit)
        {
            // Only skills whose data sets AcitavteOnInit are activated right away; the others are
            // just added.
            if (acitavteOnInit)
            {
                SkillEntity skillEntity = Skill.Find(elementalSkill);
                if (skillEntity != null)
                {
                    skillEntity.Activate();
                }
            }
        }

        private void AddAnotherSkills()
        {
            if (ProfileInfo != null)
            {
                // A difficulty of 1 or below adds nothing, 2 adds a buff-type skill, and 3 or more
                // adds both a buff-type and a resistance-type skill.
                int value = ProfileInfo.Difficulty.ToInt();

                if (value > 1)
                {
                    SkillNames skillName = JsonDataManager.PickMonsterSkilName(MonsterSkillTypes.Buff);
                    Skill.Add(skillName);
                    _eliteSkills.Add(skillName);
                }

                if (value > 2)
                {
                    SkillNames skillName = JsonDataManager.PickMonsterSkilName(MonsterSkillTypes.Resistance);
                    Skill.Add(skillName);
                    _eliteSkills.Add(skillName);
                }
            }
        }

        private void ClearEliteSkill()
        {
            // The list is emptied afterwards, so the next OnBattle records only the skills it
            // adds.
            for (int i = 0; i < _eliteSkills.Count; i++)
            {
                var skillEntity = Skill.Find(_eliteSkills[i]);
                if (skillEntity != null)
                {
                    skillEntity.Deactivate();
                    skillEntity.RemovePassives();
                    skillEntity.ResetLevel();
                }
            }

            _eliteSkills.Clear();
        }

        private void AddMaxManaBuff()
        {
            if (Buff != null)
            {
                var buffAsset = ScriptableDataManager.FindBuff(BuffNames.Mon_MaxResource);
                Buff.Add(buffAsset.Data, 1, this);
            }
        }

        private void SetCharacterOfGauge()
        {
            // Finds the gauge spawned for this character's vital and binds this elite to it.
            var gauge = UIManager.Instance.GaugeManager.Find(MyVital);
            if (gauge != null)
            {
                var eliteGauge = gauge as UserInterface.UIEliteGauge;
                eliteGauge.SetEliteCharacter(this);
            }
        }

        private void SpawnEliteVFX(GameElements[] elements)
        {
            if (DataValidator.IsValidArray(elements))
            {
                // Only the first element is used, and Bleed shares the Physical effect: a bleed
                // skill spawns the effect named by "fx_elite_" plus Physical's lowercase string,
                // attached to this transform.
                var element = elements[0];
                if (element == GameElements.Bleed)
                {
                    element = GameElements.Physical;
                }

                var vfxName = "fx_elite_" + element.ToLowerString();
                _elementalVFX = VFXManager.Spawn(vfxName, transform);
            }
        }

        private void DespawnEliteVFX()
        {
            if (_elementalVFX != null)
            {
                _elementalVFX.ForceDespawn();
                // Cleared so a later call does not act on an effect that is already gone.
                _elementalVFX = null;
            }
        }
    }
}
