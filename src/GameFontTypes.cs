/*
 * Font styles numbered by position: None is 0, Title 1, Content_DefaultSize 3, Number 10, so
 * reordering shifts every later value.
 */
namespace ObmeRix
{
    public enum GameFontTypes
    {
        None,

        Title,
        Title_GrayShadow,

        Content_DefaultSize,
        Content_DefaultSize_GrayShadow,
        Content_LargeSize,
        Content_SmallSize,
        Content_VerySmallSize,
        Content_DialogueTitle,
        Content_New,

        Number,
    }
}
