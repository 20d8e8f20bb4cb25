/*
 * Lists ten quest trigger kinds, valued 1 to 10, after None at zero.
 */
namespace ObmeRix
{
    // 퀘스트 진행 조건
    public enum QuestTriggerNames
    {
        None = 0,
        Search,
        Survive,
        Phase,
        Kill,
        InteractionObject,
        AcquireItem,
        UseItem,
        TalkNPC,
        ClearMonsterWave,
        FieldMission,
    }
}
