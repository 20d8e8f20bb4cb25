namespace ObmeRix
{
    /// <summary>
    /// Rewired 액션 이름. TSInputManager.GetKey는 ToString() 값을 버튼 ID와 비교하므로 각 이름은
    /// Rewired 액션 이름과 철자가 같아야 합니다.
    /// </summary>
    public enum ActionNames
    {
        None = 0,

        // 캐릭터
        MoveHorizontal,
        MoveVertical,
        Attack,
        SubAttack,
        Cast1,
        Cast2,
        Cast3,
        Cast4,
        Potion1,
        Interact,
        OrderInteract,

        // 기술 슬롯
        Skill1,
        Skill2,
        Skill3,
        Skill4,
        Skill5,
        Skill6,

        // UI
        UISubmit,
        UICancel,
        UIMoveUp,
        UIMoveDown,
        UIMoveLeft,
        UIMoveRight,
        UICursorHorizontal,
        UICursorVertical,
        UICursorHorizontal2,
        UICursorVertical2,
        Control,
        Equip,
        Discard,
        Range,
        Comparison,
    }
}
