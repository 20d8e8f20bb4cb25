namespace ObmeRix.UserInterface
{
    /// <summary>
    /// Spacing constants, in pixels, for the skill tree layout.
    /// </summary>
    public class UISkillElementLineValue
    {
        /// <summary>
        /// 스킬 슬롯 간의 간격
        /// </summary>
        public const int Between_Slot_Defualt_PositionX = 64;

        /// <summary>
        /// 스킬 슬롯 간의 짧은 간격
        /// </summary>
        public const int Between_Slot_Near_PositionX = 32;

        /// <summary>
        /// 스킬 포인트 슬롯 간의 간격
        /// </summary>
        public const int Between_Point_Default_PositionX = 84;
    }
}
