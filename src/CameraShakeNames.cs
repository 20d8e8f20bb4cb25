/*
 * Names the camera shake presets; None is zero, the default value.
 */
namespace ObmeRix
{
    public enum CameraShakeNames
    {
        None = 0,

        Normal,
        Strong,
        Powerful,
        FourDirection,
    }
}
