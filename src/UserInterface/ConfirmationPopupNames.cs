/*
 * Names confirmation popups for dismantling and resetting skills, after None.
 */
namespace ObmeRix.UserInterface
{
    public enum ConfirmationPopupNames
    {
        None,

        Dismantle,          // 분해
        ResetSkill,         // 스킬 초기화
    }
}
