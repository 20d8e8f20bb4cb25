namespace ObmeRix
{
    ///<summary>
    /// 시스템에서 아이콘 사용 순서로 정렬
    ///</summary>
    public enum UIWorldAreaIconNames
    {
        /// <summary>
        /// The summary says these are sorted in the order the system uses icons, so moving a member
        /// changes that order and also its numeric value.
        /// </summary>
        None,

        Waypoint,
        MainQuest,
        RequiredQuest,
        SubQuest,
        HuntingQuest,

        /// <summary>
        /// Elite and Boss sit after the quest icons and take values 6 and 7.
        /// </summary>
        Elite,
        Boss
    }
}
