/*
 * Names four mixer volume parameters, given explicit values zero through three.
 */
namespace ObmeRix.Audio
{
    public enum AudioMixerParameters
    {
        MasterVolume = 0,
        MusicVolume = 1,
        AbienceVolume = 2,
        SFXVolume = 3,
    }
}
