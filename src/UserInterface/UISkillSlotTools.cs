/*
 * Fills the tree's slots from skill data at setup time. It loads the JSON data if needed, resets
 * every slot, and maps the class name to a character. It then places each skill the character owns
 * into the slot with the same Index.
 */
using System.Collections.Generic;
using System.Linq;
using Sirenix.OdinInspector;
using ObmeRix.Data;
using BeldeRen;

namespace ObmeRix.UserInterface
{
    public class UISkillSlotTools : XBehaviour
    {
        public UISkillTreeSlotController controller;

        [Title("캐릭터의 기술별 슬롯")]
        public CharacterClasses ClassName;

        public bool ShowName;

        public override void AutoGetComponents()
        {
            controller = GetComponent<UISkillTreeSlotController>();
        }

        public override void AutoSetting()
        {
            // The data may not be loaded yet when this runs outside play, so it is loaded on
            // demand.
            if (!JsonDataManager.CheckLoaded())
            {
                JsonDataManager.Load();
            }

            for (int i = 0; i < controller.SkillSlots.Length; i++)
            {
                // Every slot is reset first, so slots with no matching skill are left empty.
                controller.SkillSlots[i].ResetSlot();
            }

            // The class is mapped to a character through its enum name, so the two enums must
            // share member names; a class with no match yields None and stops here.
            CharacterNames characterName = ClassName.ToString().ConvertTo<CharacterNames>();
            if (characterName == CharacterNames.None)
            {
                Log.Warning("캐릭터가 설정되지 않았습니다.");
                return;
            }

            List<SkillNames> skillNames = JsonDataManager.GetSkillNames(characterName);

            for (int j = 0; j < skillNames.Count; j++)
            {
                SkillData skillData = JsonDataManager.FindSkillDataClone(skillNames[j]);
                // Names listed for the character are checked against the skill's owners again
                // before placement.
                if (skillData.Owners.Contains(characterName))
                {
                    for (int i = 0; i < controller.SkillSlots.Length; i++)
                    {
                        // Only the first slot with a matching Index receives the skill.
                        if (skillData.Index == controller.SkillSlots[i].Index)
                        {
                            controller.SkillSlots[i].Setup(skillData);
                            controller.SkillSlots[i].SetActiveForEditor();
                            break;
                        }
                    }
                }
            }
        }
    }
}
