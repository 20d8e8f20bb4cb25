/*
 * Skill categories; Dev takes 6 implicitly from Ultimate = 5, before Dash = 7.
 */
namespace ObmeRix
{
    public enum SkillCategories
    {
        None = 0,
        
        Basic = 1,
        Core = 2,
        Assistant = 3,
        Power = 4,
        Ultimate = 5,
        
        Dev,
        
        Dash = 7,
    }
}
