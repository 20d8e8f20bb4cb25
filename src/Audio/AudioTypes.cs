/*
 * Lists four audio categories, numbered zero to three like AudioMixerParameters.
 */
namespace ObmeRix.Audio
{
    public enum AudioTypes
    {
        Master = 0,
        Music = 1,
        Ambience = 2,
        SFX = 3,
    }
}
