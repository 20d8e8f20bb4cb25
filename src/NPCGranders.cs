/*
 * A distinct NPC type that adds no behaviour to its base.
 */
namespace ObmeRix
{
    public class NPCGranders : NPC
    {
    }
}
