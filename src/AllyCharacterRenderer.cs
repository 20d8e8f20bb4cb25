/*
 * Ally variant of CharacterRenderer that adds no members of its own.
 */
namespace ObmeRix
{
    public class AllyCharacterRenderer : CharacterRenderer
    {
    }
}
