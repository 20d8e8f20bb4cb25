/*
 * Selectable languages, English and Korean, after a None zero default.
 */
namespace ObmeRix.Setting
{
    public enum LanguageNames
    {
        None,
        English,
        Korean,
    }
}
