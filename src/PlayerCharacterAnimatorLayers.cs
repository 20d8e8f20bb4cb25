/*
 * Names the animator layers by index, from Body at 0 to Armor at 4.
 */
namespace ObmeRix
{
    // 캐릭터 애니메이터 레이어
    public enum PlayerCharacterAnimatorLayers
    {
        Body = 0,
        Weapon1,
        Weapon2,
        Head,
        Armor,
    }
}
