/*
 * Names quest objects, with None at zero and Shirine at 1.
 */
namespace ObmeRix
{
    public enum QuestObjectNames
    {
        None = 0,
        Shirine, // 신전
    }
}
