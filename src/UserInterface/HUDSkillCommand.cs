/*
 * Holds the HUD's skill command items and works on them by action name. It initialises all items,
 * finds the first item for an action, and shows or hides the input animation on matching items. It
 * also subscribes to the skill cast global event for as long as it is registered.
 */
using BeldeRen;

namespace ObmeRix.UserInterface
{
    /// <summary>
    /// 유저 인터페이스 - 전투 메인 명령창
    /// </summary>
    public class HUDSkillCommand : XBehaviour
    {
        public HUDCommandItem[] CommandItems;

        // 자동 참조 ---------------
        public override void AutoGetComponents()
        {
            // Collected from children in Unity's search order, which decides which item
            // FindCommandItem returns when two share an action.
            CommandItems = GetComponentsInChildren<HUDCommandItem>();
        }
        // -------------------------

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<SkillNames>.Register(GlobalEventType.PLAYER_CHARACTER_CAST_SKILL, OnInputSkillCommend);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<SkillNames>.Unregister(GlobalEventType.PLAYER_CHARACTER_CAST_SKILL, OnInputSkillCommend);
        }

        #region // 입력 연출 애니메이션 ======================================================================

        /// <summary> 입력 연출 애니메이션 </summary>
        public void ShowInputAnimation(ActionNames actionName)
        {
            // None is never matched; every item with this action and an assigned skill animates,
            // not just the first, so duplicate action bindings all play.
            if (actionName == ActionNames.None)
            {
                return;
            }

            for (int i = 0; i < CommandItems.Length; i++)
            {
                if (CommandItems[i].ActionName == actionName)
                {
                    if (CommandItems[i].SkillName != SkillNames.None)
                    {
                        CommandItems[i].ShowInputAnimation();
                    }
                }
            }
        }

        /// <summary> 입력 연출 애니메이션 </summary>
        public void HideInputAnimation(ActionNames actionName)
        {
            // Same filters as ShowInputAnimation, so a show and a hide with the same action affect
            // the same items.
            if (actionName == ActionNames.None)
            {
                return;
            }

            for (int i = 0; i < CommandItems.Length; i++)
            {
                if (CommandItems[i].ActionName == actionName)
                {
                    if (CommandItems[i].SkillName != SkillNames.None)
                    {
                        CommandItems[i].HideInputAnimation();
                    }
                }
            }
        }
        #endregion

        void OnInputSkillCommend(SkillNames skillName)
        {
            for (int i = 0; i < CommandItems.Length; i++)
            {
                if (CommandItems[i].SkillName == skillName)
                {
                    return;
                }
            }
        }

        public void SetupSkills()
        {
            // Runs on every player spawn through HUDPlayerCharacter, so each item's Initialize is
            // called again on each spawn.
            for (int i = 0; i < CommandItems.Length; i++)
            {
                CommandItems[i].Initialize();
            }
        }

        /// <summary>
        /// Linear search returning the first match, or null when no item has the action;
        /// HUDPlayerCharacter.FindCommandItem passes that null straight on.
        /// </summary>
        public HUDCommandItem FindCommandItem(ActionNames commandName)
        {
            for (int i = 0; i < CommandItems.Length; i++)
            {
                if (CommandItems[i].ActionName == commandName)
                {
                    return CommandItems[i];
                }
            }
            return null;
        }
    }
}
