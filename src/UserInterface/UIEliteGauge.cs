/*
 * Shows an elite monster's castable skills as icons beside its gauge. SetEliteCharacter hides
 * every icon and clears the list. It then adds each distinct skill in list order, filling icon
 * slots from the first while slots remain. Afterwards it briefly enables the layout group so the
 * shown icons get arranged, and a one-second timer callback turns the group off again. The skill
 * list is also cleared on spawn and despawn, so a pooled gauge starts empty.
 */
using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Resource;
using UnityEngine;
using UnityEngine.UI;
namespace ObmeRix.UserInterface
{
    public class UIEliteGauge : UIGauge
    {
        #region 변수

        public Image[] ElementImages;
        public LayoutGroup ElementLayoutGroup;
        List<SkillNames> _eliteSkills = new List<SkillNames>();

        #endregion 변수

        public override void AutoGetComponents()
        {
            Transform rect = this.FindTransform("Rect");
            if (rect == null)
            {
                rect = transform;
            }

            ElementImages = this.FindComponentsInChildren<Image>("#Elements");

            // Only a HorizontalLayoutGroup is looked up, though the field accepts any LayoutGroup.
            ElementLayoutGroup = GetComponentInChildren<HorizontalLayoutGroup>();
        }

        public override void OnSpawn()
        {
            base.OnSpawn();

            _eliteSkills.Clear();
        }

        public override void OnDespawn()
        {
            base.OnDespawn();

            if (ElementLayoutGroup != null)
            {
                // The layout group is left off after despawn, so it is only on during a blink.
                ElementLayoutGroup.enabled = false;
            }

            _eliteSkills.Clear();
        }

        public void SetEliteCharacter(EliteCharacter eliteCharacter)
        {
            // A null character or null skill component leaves the current icons and list
            // untouched.
            if (eliteCharacter == null || eliteCharacter.Skill == null)
            {
                return;
            }

            DeactivateElements();
            _eliteSkills.Clear();
            List<SkillNames> skills = eliteCharacter.Skill.GetCastableSkills();
            // If IsValid rejects the list, every icon stays hidden and no blink runs.
            if (skills.IsValid())
            {
                for (int i = 0; i < skills.Count; i++)
                {
                    AddSkill(skills[i]);
                }

                BlinkLayoutGroup();
            }
        }

        void AddSkill(SkillNames eliteSkill)
        {
            // Duplicates are skipped so each skill takes one slot, for example skills A, B, A fill
            // two slots.
            if (_eliteSkills.Contains(eliteSkill))
            {
                return;
            }

            _eliteSkills.Add(eliteSkill);
            ActivateElement(eliteSkill);
        }

        #region 레이아웃 그룹

        void BlinkLayoutGroup()
        {
            if (ElementLayoutGroup != null)
            {
                ElementLayoutGroup.enabled = true;
                // The group is enabled now and handed to CoroutineNextTimer with 1f and a callback
                // that disables it again.
                CoroutineNextTimer(1f, () => { ElementLayoutGroup.enabled = false; });
            }
        }

        #endregion 레이아웃 그룹

        #region UI 아이콘

        void ActivateElement(SkillNames eliteSkill)
        {
            // The skill was just added, so Count - 1 is its slot index. With three images, a
            // fourth distinct skill gets no icon, because 3 > 3 fails.
            if (ElementImages.Length > _eliteSkills.Count - 1)
            {
                Sprite sprite = ResourcesManager.LoadSprite(eliteSkill.GetEliteSpriteName());
                // If the sprite is missing, this slot stays hidden while later skills still take
                // the slots after it.
                if (sprite != null)
                {
                    ElementImages[_eliteSkills.Count - 1].sprite = sprite;
                    ElementImages[_eliteSkills.Count - 1].gameObject.SetActive(true);
                }
                else
                {
                    LogError("정예 몬스터의 기술({0}) 아이콘 스프라이트를 찾을 수 없습니다.", eliteSkill);
                }
            }
        }

        void DeactivateElements()
        {
            for (int i = 0; i < ElementImages.Length; ++i)
            {
                ElementImages[i].gameObject.SetActive(false);
            }
        }

        #endregion UI 아이콘
    }
}
